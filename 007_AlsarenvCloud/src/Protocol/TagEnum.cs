using System;

namespace Alsaren.vCloud.Protocol
{
    /// <summary>
    /// Tag values are identifiers on the wire, so each member's number must stay fixed once
    /// released. Members after the first take the previous value plus one, so inserting, removing
    /// or reordering a member renumbers every member after it. Add new tags only at the end of an
    /// enum.
    /// </summary>
    internal enum LiveTalkingTagId
    {
        /// <summary>
        /// This block starts at 0, unlike the other enums, which start at an offset such as 150001.
        /// 0 is also the default of any enum, so an unset LiveTalkingTagId field reads as
        /// LiveTalkingMessage.
        /// </summary>
        LiveTalkingMessage = 0,
        /// <summary>
        /// ChatTableId = 1 and SenderId = 2, continuing the count from 0.
        /// </summary>
        ChatTableId,
        SenderId,
        TargetId,

        LiveTalkingMode,
        ApplyId,
        StartLiveTalkingRequest,
        StartLiveTalkingNotification,
        CancelLiveTalkingRequest,
        CancelLiveTalkingNotification,
        RejectLiveTalkingRequest,
        AcceptLiveTalkingRequest,
        AcceptLiveTalkingNotification,
        LiveTalkingHeartRateRequest,
        /// <summary>
        /// Tags are scoped to their own enum. This AccountId is 15, while LoginTagId.AccountId is
        /// 160010 and StorageTagId.AccountId is 170022. Equal names in different enums are not
        /// interchangeable, so cast from the enum that matches the message being built.
        /// </summary>
        AccountId,
        GetLiveTalkingServerUrlRequest,
        GetLiveTalkingServerUrlResult,
        ServerUrl,
        IsSenderOffLine,
        
        /// <summary>
        /// The four upload and download URL tags are 19 to 22. Adding a tag before them would shift
        /// these values.
        /// </summary>
        SenderUploadUrl,
        SenderDownloadUrl,
        TargetUploadUrl,
        TargetDownloadUrl,
    }

    /// <summary>
    /// This block starts at 150001. With about 110 members it stays far below the next block in
    /// this file, LoginTagId at 160001, so the ranges do not overlap.
    /// </summary>
    internal enum LiveVideoTagId
    {
        FindTerminalsRequest = 150001,
        /// <summary>
        /// FindTerminalsResult = 150002. Each request is followed by its result tag only because of
        /// this ordering.
        /// </summary>
        FindTerminalsResult,
        TerminalInfoMessage,
        ChannelInfoMessage,
        OpenVideo,
        VideoInfoNotification,
        CloseVideo,
        CloseVideoResult,

        UserId,
        FindString,
        TerminalId,
        ChannelId,
        OpenVideoStatus,
        StartPushStreamStatus,
        StopPushStreamStatus,
        Terminals,
        Id,
        CreateTime,
        IsDeleted,
        Url,
        SerialNumber,
        Description,
        TerminalIsOnline,

        CheckTerminalOnlineStatusRequest,
        CheckTerminalOnlineStatusResult,
        TerminalOnlineStatus,
        PushOpenVideoFailedNotification,
        FindTerminalDetailRequest,
        FindTerminalDetailResult,
        FileToken,
        CreatorUserId,
        TerminalName,
        TerminalModel,
        TerminalDescription,
        OrganizationDescription,
        OrganizationName,
        OrganizationId,
        CityName,
        ProvinceName,
        SupportLive,
        CameraHasOpenedNotification,
        ChannelDescription,
        Channels,
        VideoStatusMessage,
        VideoStatusMessages,
        LoginSource,
        IsRecommendedPoster,
        GetTerminalChannelRequest,

        GetLiveServiceUrl,
        GetLiveServiceUrlResult,
        LiveServiceUrl,
        ChangeTerminalLiveEnabledRequest,
        TerminalLiveEnabled,
        LiveTerminalInfoMessage,
        CameraLiveEnabled,

        OpenTerminalLiveRequest,
        OpenTerminalLiveResult,

        /// <summary>
        /// The numbered variants (Request2, Request3 and so on) are separate tags with their own
        /// values and exist alongside the originals. Appending a variant leaves earlier tag values
        /// unchanged.
        /// </summary>
        OpenTerminalLiveRequest2,
        FeatureSource,
        PullUrl,


        OpenShareTerminalLiveRequest,// 打开共享终端直播请求
        MessageId,
        OpenShareTerminalLiveResult, // 打开共享终端直播回复

        IsTimeOut, // 是否超时
        UpdateTerminalRelatedInfo,
        IsMergeChannel,
        TerminalWidth,
        TerminalHeight,
        CameraWidth,
        CameraHeight,

        /// <summary>
        /// FindTerminalsRequest2 comes well after FindTerminalsRequest (150001). Only its position
        /// in this list decides its number, not its name.
        /// </summary>
        FindTerminalsRequest2,
        FindTerminalsResult2,
        LiveTerminalInfoMessage2,

        OpenTerminalLive2,
        OpenTerminalLiveResult2,
        GetTerminalLiveInfoResquest,
        GetTerminalLiveInfoResult,
        HttpUrl,
        GetTerminalLiveInfoResquest2,
        GetTerminalLiveInfoResult2,
        IsSupportRtc,
        UpdateTerminalRelatedInfo2,

        /// <summary>
        /// Versions 3 of find, open and update are appended as a group. Putting a later version in
        /// the middle of this group would renumber everything below it.
        /// </summary>
        FindTerminalsRequest3,
        FindTerminalsResult3,
        LiveTerminalInfoMessage3,
        OpenTerminalLiveWithHttpUrlRequest,
        OpenTerminalLiveWithHttpUrlResult,
        OpenTerminalLive3,
        OpenTerminalLiveResult3,
        IsRtcLiving,
        RoomId,
        Memebers,
        MemeberName,
        RtcTerminalOccupyRTMPRequest,
        RTMPIsReplacedNotification,
        UpdateTerminalRelatedInfo3,
        RtcTerminalWidth,
        RtcTerminalHeight,
        RtcCameraWidth,
        RtcCameraHeight,

        GetTerminalLiveInfoResquest3,
        GetTerminalLiveInfoResult3,
    }

    /// <summary>
    /// The log block is small. WriteLogRequest = 340001 through Message = 340007.
    /// </summary>
    internal enum LogTagId
    {
        WriteLogRequest = 340001,
        Owner,
        Area,
        Time,
        Level,
        ServiceType,
        Message,
    }

    /// <summary>
    /// Login tags start at 160001, so ForceLogin = 160009 and AccountId = 160010.
    /// </summary>
    internal enum LoginTagId
    {
        Login = 160001,
        Logoff,
        /// <summary>
        /// LoginSource also appears in LiveVideoTagId with a different value. Keep each tag to its
        /// own enum.
        /// </summary>
        LoginSource,
        LoginType,
        LoginResult,
        LogoffResult,
        LoginStatus,
        LogoffStatus,
        ForceLogin,
        AccountId,
        AccountSessionId,
        UserName,
        UserPassword,
        Hartrate,
        AdminLogin,
        AdminLogoff,
        AdminLoginResult,
        AdminLogoffResult,
        ConnectionReplacedNotification,
        ConnectionDroppedNotification,
        NewRegistInfo,
        RegistInfo,
        CreateTime,
        LastName,
        FirstName,
        Phone,
        CertificationId,
        NewRegistInfoResult,
        RegistStatus,
        AuthenticateAccount,
        AuthenticateAccountResult,
        Email,

        VisitorLoginRequest,
        VisitorLogoffRequest,
        ClientId,

        TerminalConnectionTestRequest,
        TerminalConnectionTestResult,

        RemedicalServiceUrl,
        LiveUsServiceUrl,
        RequriedUsVersion,

        SupportLive,
        NewTerminalLoginRequest,
        NewTerminalLoginResult,
        TerminalUniqueId,
        IsUserDefinedAccount,
        NewTerminalLogoffRequest,

        GetUniqueCodeRequest,
        ScanLoginRequest,
        UniqueCode,
        GetUniqueCodeResult,
        ScanSuccessNotification,
        NewLogoff,
        AccountName,
        AdditionalInformation,
        TerminalId,
        /// <summary>
        /// The later login request variants are appended after TerminalId. They must keep their
        /// positions so that earlier login tags keep their values.
        /// </summary>
        NewTerminalLoginRequest2,
        NewTerminalLoginRequest3,

        /// <summary>
        /// Login2 and LoginResult2 are separate tags from Login (160001) and LoginResult. Clients
        /// that send the newer pair still depend on the older values staying in place.
        /// </summary>
        Login2,// 登录2
        LoginResult2,
        ClientVersion,
        NetworkType,
    }

    /// <summary>
    /// Order form tags run from Id = 370001 to CreateOrderFormSuccess2 = 370029.
    /// </summary>
    internal enum OrderFormTagId
    {
        Id = 370001,
        CreateOrderFormRequest,
        CreateOrderFormSuccess,
        Commodity,
        CommodityId,
        ConsumerId,
        Quantity,
        CommodityUnit,
        TotalAmount,
        CurrencyType,
        Url,
        OrderFormPaySuccessNotification,
        PaymentState,
        PaymentUrls,
        PaymentMethod,
        PaymentUrlMessage,
        IsCompactUrl,
        ClientOSType,
        Name,
        Referer,
        FindOrderFormRequest,
        FindOrderFormResult,
        GetAgreementUrlRequest,
        GetAgreementUrlResult,
        Language,
        AgreementType,
        CallbackRegexStr,
        /// <summary>
        /// CreateOrderFormRequest2 = 370028 and CreateOrderFormSuccess2 = 370029. Both follow
        /// CallbackRegexStr = 370027.
        /// </summary>
        CreateOrderFormRequest2,
        CreateOrderFormSuccess2,
    }

    /// <summary>
    /// Registration tags start at 270001, so RegisterAccountResult = 270002 and
    /// CheckVerifyCodeRequest = 270003.
    /// </summary>
    internal enum RegisterAccountTagId
    {
        RegisterAccountRequest = 270001,
        RegisterAccountResult,
        CheckVerifyCodeRequest,
        CheckVerifyCodeResult,
        VerifyCode,
        Mobile,
        AccountName,
        Password,
        Emial,
        RegistAccountStatus,
        VerifyEmialAddress,
        RegistInfo,
        RegistInfoCategory,
        SendVerifyCodeRequest,
        ClientLanguage,
        SendRecoverPasswordVerifyCodeRequest,
        RecoverPasswordRequest,
        RecoverPasswordResult,
        RecoverPasswordStatus,
        AccountInfo,
        RecoverPasswordByQuestionRequest,
    }

    /// <summary>
    /// This is the largest block, numbered from RdAccountId = 230001. Its grouping comments are for
    /// reading only; the value keeps counting across them without any gap.
    /// </summary>
    internal enum RemedicalTagId
    {
        //通用标签
        RdAccountId=230001,
        /// <summary>
        /// TerminalDataFile = 230002, directly after RdAccountId.
        /// </summary>
        TerminalDataFile,
        TerminalData,
        TerminalDatas,
        TerminalDataFiles,
        DataType,

        //终端记录相关标签
        GetTerminalRecords,
        RecordFilter,
        StartDateTime,
        EndDateTime,
        TerminalRecord,
        TerminalRecords,

        TerminalRecordFilterType,
        ObtainTerminalRecord,
        FinishTerminalRecord,
        DeleteFinishedTerminalRecord,
        CheckToDoTerminalRecord,

        TerminalRecordId,
        PageIndex,
        PageSize,
        Keyword,
        TotalCount,
        LoadAll,

        GetTerminalRecordsSuccess,
        LastUpdateDateTime,
        GetUnfinishedTerminalRecords,
        OrganizationIds,
        OrganizationId,
        TerminalIds,
        TerminalId,
        IsFilterByCurrentUser,
        GetPreviewImages,
        TerminalDataId,
        TerminalDataIds,
        GetPreviewImagesSuccess,
        GetTerminalDatas,
        NeedCheckRecord,
        GetTerminalDatasSuccess,

        //检查数据相关标签
        Valid,
        PreviewImage,
        PreviewImages,
        PreviewImageFileToken,
        ExamDate,
        UpdateTime,
        PerformingPhysician,
        ReferringPhysician,
        Desc,
        PatientId,
        Birthday,
        IsMale,
        FirstName,
        LastName,
        CreateTime,
        Password,

        //用户相关
        Terminals,
        TerminalDataComments,
        Report,
        ID,
        Name,
        NickName,
        UserType,
        UserPermission,
        Organizations,

        TerminalDataComment,
        Score,
        ModifyTime,
        TerminalDataDesc,
        TerminalDataFileId,
        TerminalDataFileName,
        TerminalDataCommentId,
        TerminalDataCommentDesc,
        TerminalDataCommentCreateTime,
        AddTerminalDataComment,
        AddTerminalDataCommentSuccess,
        DeleteTerminalDataComment,
        GetTerminalDataComments,
        GetTerminalDataCommentsSuccess,
        UpdateTerminalDataComment,
        UpdateTerminalDataCommentSuccess,
        ReportCode,
        Patient,

        //UserTerminalRecord
        GetUserTerminalRecords,
        UserTerminalRecord,
        CommentCount,
        ReportCount,

        //获取诊断报告
        DiagnosisResult,
        ResultFilter,
        ReportCreator,
        GetUserDiagnosisResults,
        DiagnosisResults,
        FindDiagnosisResultsSuccess,


        FindDataHasCommentRequest,
        FindDatasHasCommentResult,

        GetTerminalData,
        GetTerminalDataSuccess,
        RemedicalUserInfo,

        ExamId,
        AccessionNumber,
        ImageQuality,

        GetDisplayServerUrl,
        GetDisplayServerUrlResult,
        DisplayServerUrl,

        CheckFinishedTerminalRecord,


        GetExamRecord,
        GetExamRecordResult,

        TerminalDescription,
        OrganizationDescription,

        GetPatientRecordDatasRequest,
        GetPatientRecordDatasSuccess,

        GetPatientRecordDatasRequest2,
        GetPatientRecordDatasSuccess2,

        HasCarotid3D,
        /// <summary>
        /// GetTerminalRecords1 and GetTerminalRecords2 further down are distinct tags from
        /// GetTerminalRecords. Each keeps the value given by its own position.
        /// </summary>
        GetTerminalRecords1,
        GetTerminalRecords1Success,
        GetExamRecord1,
        TerminalData2,

        CarotidScanType,
        Carotid3DSurfaceFileToken,
        Carotid3DMdlFileToken,
        Carotid3DInfo,
        GetPatientRecordDatasRequest3,
        GetPatientRecordDatasSuccess3,
        CarotidScanDirection,
        GetPatientRecordDatasRequest4,
        GetPatientRecordDatasSuccess4,
        Carotid3DInfo1,
        Carotid3DDatas,
        /// <summary>
        /// The AI diagnosis tags form a nested structure: results per image, per organ, detected
        /// objects, then contours and points. Their relative order is part of the numbering that
        /// the other side also uses.
        /// </summary>
        FindAIDiagnosisDataRequest,//请求某份数据的AI诊断数据
        FindAIDiagnosisDataResult,//请求某份数据的AI诊断数据回复
        AIDiagResults,//AI诊断数据
        AIDiagResult,//AI诊断数据
        Index,
        AIDiagResultPerImg,//每张图像的AI诊断数据
        PriorityScore,//优先级
        AIDiagResultPerOrgans,// 每张图像中多个器官的诊断数据
        AIDiagResultPerOrgan, // 每张图像中的器官的诊断数据
        Organ,
        DetectedObjects,// 器官中的多个检测对象
        DetectedObject,// 检测对象  
        Label,
        Confidence,
        Contours,// 分割标注编辑器的轮廓
        Contour,// 轮廓    
        AIDescriptions, // 描述
        AIDescription, // 描述
        Points,// 多个点
        Point, // 一个点
        X,
        Y,
        Rectangle, // 分割标注
        RectangleWidth,
        RectangleHeight,
        Left,
        Right,
        Top,
        Bottom,
        DescriptionType,
        DescriptionValue,
        ExamDataAiResults, // 检查数据文件的多组Ai诊断结果
        ExamDataAiResult, // 检查数据文件的单组Ai诊断结果
        ExamDataId, // 检查数据Id
        AIDiagnosisStatus, // Ai诊断状态
        ImageJsonResult, //ImageJson的Ai诊断结果
        /// <summary>
        /// The last members of this enum. New Remedical tags belong after
        /// GetTerminalRecords2Success.
        /// </summary>
        GetTerminalRecords2,
        TerminalRecord2,
        GetTerminalRecords2Success,
    }

    /// <summary>
    /// Remote consultation tags start at 430001, the highest base in this file.
    /// </summary>
    internal enum RemoteDiagnosisTagsId
    {
        /// <summary>
        /// Id = 430001. The request tags take values after it, so CreateAppointmentRequest =
        /// 430002.
        /// </summary>
        Id = 430001,
        CreateAppointmentRequest,// 添加专家预约请求
        Name,
        CreatorId,
        Gender,
        Age,
        ContactInfo,
        History,
        PrimaryDiagnosis,
        HospitalId,
        DoctorId,
        AppointDate,
        InspectionItems,

        FindAppointmentsRequest,
        PageIndex,
        PageSize,
        AppointmentsFilterMessage,
        StartDateTime,
        EndDateTime,
        OrganizationIds,
        Keyword,
        AppointmentsFilter,
        UserId,

        AppointmentMessage,
        PrimaryHospitalId,
        CentralHospitalId,
        PrimaryHospitalName,
        CentralHospitalName,
        AppointmentTime,
        CreateTime,
        State,

        ConsultationPatientInfoMessage,
        GenderType,
        PastHistory,
        Diagnosis,
        PatientInfo,

        FindAppointmentsResult,
        Appointments,
        Appointment,
        OrganizationId,

        GetHospitalsRequest,
        GetHospitalsResult,
        HospitalName,
        Hospitals,
        SubscriberId,
        ExpertId,
        CheckPoint,
        UpdateAppointmentStateRequest,

        FindExportedConsultationsRequest,
        StartTime,
        EndTime,

        FindExpertsRequest,
        FindExpertsResult,
        Experts,
        TotalCount,
        ExpertInfoMessage,
        DoctorMessage,
        LastName,
        FirstName,
        NickName,
        ExpertInfo,
        DoctorInfo,

        ArrangeAppointmentRequest,
        QueuingNumber,

        AddConsultationResult,
        SuperiorHospitalIds,
        LowerHospitalIds,
        DeleteAppointmentRequest,
        UpdateAppointmentRequest,
        PatientId,

        FindDoctorsByAdminIdRequest,
        FindDoctorsByAdminIdResult,
        Doctors,
        DeviceModel,
        FinishConsultationRequest,
        ConsultationRecordId,
        TerminalId,

        Birthday,
        ConsultationNumber,

        SendConsultationImageRequest,
        ImageId,
        ImageType,
        ImageData,

        ReportEditorId,

        // 推送咨询图片通知
        PushConsultationImageNotification,

        //诊断专家
        CheckDoctorVersionRequest,
        CheckDoctorVersionResult,
        IsOnline,
        IsValidVersion,
        IsCreateTime,
    }

    /// <summary>
    /// Report tags start at 250001, which is below RemedicalTagId at 230001 plus its member count?
    /// No: RemedicalTagId has under 200 members and ends far below 250001, so the two ranges stay
    /// apart.
    /// </summary>
    internal enum ReportTagId
    {
        /// <summary>
        /// FindDiagnosisResult = 250001 and FindDiagnosisResultSuccess = 250002.
        /// </summary>
        FindDiagnosisResult = 250001,
        FindDiagnosisResultSuccess,
        DiagnosisResult,
        ReportInfo,
        TerminalName,
        ExamId,
        AccessionNumber,
        TemplateName,
        Title,
        Age,
        ExamDate,
        UpdateTime,
        Descriptions,
        Summary,
        OperatorPhysician,
        PerformingPhysician,
        ReferringPhysician,
        Images,
        ReportImageInfo,
        ImageName,
        ImageBuffer,
        ImageType,
        GetReportFile,
        GetReportFileSuccess,
        AddReportImage,
        AddReportImageSuccess,
        FileToken,
        AddReport,
        AddReportSuccess,
        RdAccountId,
        TerminalRecordId,
        ReportCode,
        ServerAddress,
        ServerPort,
        GetFinishedReportSuccess,
        CreateTime,
        Reports, // 报告集合
        UpdateReport,
        UpdateReportSuccess,
        GetReport,
        GetReportSuccess,
        GetReports,
        GetReportsSuccess,
        FirstName,
        LastName,
        PatientInfo,
        PatientGYNInfo,
        PatientOBInfo,
        PatientURInfo,
        PatientId,
        Birthday,
        IsMale,
        Height,
        Weight,
        FetusNumber,
        BBT,
        EstimateDueDate,
        GestationalAge,
        GestationalAgeOrigin,
        AB,
        Ectopic,
        Gravida,
        LMP,
        Para,
        PPSACoefficient,
        PSA,
        Identification,
        ReportId,
        GetStorageServer,
        GetStorageServerResult,
        StorageServerUrl,
        DiagnosisResultId,
        DigitalSignature,
        CreateUserId,
        ExamDataId,
        ServerUrl,
        GetReportServersRequest,
        GetReportServersResult,
        ServerTypes,
        ServerType,
        ServerInfoMessage,
        ServerInfos,
        /// <summary>
        /// The New* report tags are separate from AddReport, UpdateReport and GetReport. The
        /// element value message tags that follow depend on this position.
        /// </summary>
        NewAddReport,
        NewReportInfo,
        Template, // 报告模板
        ReportElementValueMessage,
        ReportElementValueMessages,
        ReportElementTag,
        ReportElementValue,
        NewUpdateReport,
        NewGetReport,
        ElementTagId,
        ElementTagName,
        ReporTextElementValueMessage,
        ReporTextElementValue,
        ReportElement, // 报告元素

        NewGetReportsSuccess,
        NewGetReportsRequest,
        ReportIntegerElementValueMessage,
        ReportIntegerElementValue,
        ReportFloatElementValueMessage,
        ReportFloatElementValue,
        ReportBufferImageElementValueMessage,
        ReportBufferImageElementValue,
        ReportDateTimeElementValueMessage,
        ReportDateTimeElementValue,
        ReportFileElementValueMessage,
        ReportFileElementValue,
        ReportImageListElementValueMessage,
        ReportImageListMessages,
        PreviewImages,
        ReportStringListElementValueMessage,
        ReportStringListMessages,
        ReportBaseElementValueMessage,

        GetConsultationReportsRequest,
        ConsultationRecordId,
    }

    /// <summary>
    /// RTC chat tags start at 420001, between StorageTagId (170001) and RemoteDiagnosisTagsId
    /// (430001) in value. This base is unrelated to the order the enums appear in this file.
    /// </summary>
    internal enum RtcChatLiveTagId
    {
        RtcChatRequest = 420001,
        RtcJoinChatRequest,
        RtcRejectChatRequest,
        RtcCancelChatRequest,
        RtcExitChatRequest,
        RtcHeartrateRequest,

        RtcChatNotification,
        RtcJoinChatNotification,
        RtcRejectChatNotification,
        RtcCancelChatNotification,
        RtcExitChatNotification,

        InitiatorId, // 发起方ID
        RecipientId, // 接收方ID
        RoomId, // 房间ID
        SubscriberId,// 订阅者ID
        InitiatorType, // 发起方类型
        RtcChatConnectConfirmReply,
        RtcChatDismissedNotification,
        RtcChatConnectTimeoutNotification,
        SubscriberType, // 订阅者类型
        RtcPushTerminalNotification,
        RtcStopTerminalPushNotification,
        TerminalId, // 终端ID
        RtcTerminalLiveRequest,
        TerminalIsLivingInOtherRoom,
        RtcStopTerminalLiveRequest,
        RtcLiveCommonResult,
        State,
        OnlyAudio,
        RtcChatTerminalLivingRequest,
        RtcChatTerminalLivingResult,
        IsLiving, // 是否直播
        Memebers,
        MemeberName,
        IsTerminal,
        RtcTerminalOccupyRTMPRequest,
        RTCCheckTalkingMembersMessageRequest,
        RTCCheckTalkingMembersMessageResult,
        TargetId, // 接收者ID
        SenderId, // 发送者ID
        IsTalking, // 是否通话中
        IsTalkingMyself, // 是否是自己发起的通话
        RtcTerminalDisconnectNotification,
        TerminalIsLivingInOtherRoomNotification,
        LiveState,
        Signature,
        RtcChatResult,
        RtcRemoteDiagnosisRequest,
        RtcRemoteDiagnosisNotification,
        /// <summary>
        /// RtcTerminalLiveRequest2 is a separate tag from RtcTerminalLiveRequest. It is appended
        /// near the end, so existing values are unchanged.
        /// </summary>
        RtcTerminalLiveRequest2,
        MessageId,

    }

    /// <summary>
    /// Share tags start at 350001, so ShareType = 350001 and IsShortLink = 350019.
    /// </summary>
    internal enum ShareTagId
    {
        ShareType = 350001,
        PrimaryKey,
        Language,
        Url,
        Title,
        Text,
        ImageUrl,
        GetShareUrlRequest,
        GetShareUrlSuccess,
        SendMessagesRequest,
        SendMessageResult,
        MobileNumber,
        MobileNumbers,
        Status,
        StatusCode,
        GetShareSettingRequest,
        GetShareSettingResult,
        IsAllowTexting,
        IsShortLink,
    }

    /// <summary>
    /// Statistics tags start at 360001 and end at CategoryPieResult = 360024.
    /// </summary>
    internal enum StatisticsTagId
    {
        CommonApiRequest = 360001,
        CommonApiResult,
        StatisticsType,
        StatisticsProject,
        StartTime,
        EndTime,
        Result,
        CommonRequest,
        CommonResult,
        TerminalId,
        TerminalIds,
        StatisticsChartType,
        StatisticsDateType,
        LineResult,
        PieResult,
        ColumnResult,
        VideoPicLineColumnResult,
        VideoPicPieResult,
        CheckPointLineColumnResult,
        CheckPointPieResult,
        TerminalDataResult,
        LanguageType,
        CategoryLineColumnResult,
        CategoryPieResult,
    }

    /// <summary>
    /// Storage tags start at 170001, so FileToken = 170002 and FilePath = 170027.
    /// </summary>
    internal enum StorageTagId
    {
        /// <summary>
        /// FileData = 170001. Other enums also have their own FileToken and ExamDataId with
        /// different numbers.
        /// </summary>
        FileData = 170001,
        FileToken,
        StoreFile,
        StoreFileSuccess,
        GetFile,
        GetFileSuccess,
        FileTokens,
        FileType,
        Index,
        Count,
        GetFiles,
        GetFilesSuccess,
        FileDatas,
        FileSize,
        FilePosition,
        CacheFileName,
        UploadStoreFileResult,
        UploadStoreFileRequest,
        Id,
        FileMd5,
        UploadStorageFileInfoMessage,
        AccountId,
        DownloadStorageFileRequest,
        DownloadStorageFileResult,
        DownloadStorageFileByExamDataIdRequest,
        ExamDataId,
        FilePath,
    }

}
