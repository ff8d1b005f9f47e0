namespace Alsaren.vCloud.Protocol.Infrastructures
{
    /// <summary>
    /// Members carry explicit values from 0 to 23, so renumbering or inserting changes what stored
    /// or transmitted item codes mean.
    /// </summary>
    public enum InspectionItemType
    {
        Fetu = 0,
        Uterus = 1,
        Appendages = 2,
        PelvicCavity = 3,
        Liver = 4,
        GB = 5,
        BileDuct = 6,
        Pancreas = 7,
        Spleen = 8,
        DoubleKidney = 9,
        Ureter = 10,
        Bladder = 11,
        Prostate = 12,
        MesentericLymphNode = 13,
        Breast = 14,
        Thyroid = 15,
        CervicalVessels = 16,
        VertebralArtery = 17,
        PeripheralSuperficial = 18,
        LymphNode = 19,
        Cardiac = 20,
        Testicle = 21,
        Epididymis = 22,
        VenaeSpermatica = 23
    }

    /// <summary>
    /// Implicit values start at 0 in declaration order, so new members belong at the end to keep
    /// existing numbers stable.
    /// </summary>
    public enum LiveMode
    {
        Screen,
        Camera,
        Terminal
    }

    public enum LiveTalkingState
    {
        UnAccepted,
        Accepted,
        Rejected,
        Cancelled,
        Ended
    }

    /// <summary>
    /// Numbering starts at 1, so a zero value is not a named source and marks an unset field.
    /// </summary>
    public enum LoginSource
    {
        PersonalComputer = 1,
        MobileDevice,
        WebBrowser,
        UltrasoundMachine,
        Agent,
        VideoManager,
        UltrasoundTeaching,
        // Values the newer client code names.
        AdmissionAccess,
        Alsaren,
        Ark,
        AuditorFollow,
        BDATWAAS,
        Browser,
        Carotid,
        Classroom,
        Client,
        ClientMode,
        CloudReupload,
        CommonMachine,
        Computer,
        Desktop,
        FirstAidDevice,
        HIS,
        Hyperlink,
        Imaging,
        Ipad,
        LocalStudy,
        Management,
        ManagerSite,
        MobilePC,
        Native,
        PC,
        Pad,
        Pc,
        PcSystem,
        Remedical,
        RemoteClient,
        Server,
        StandAlone,
        Standalone,
        TerminalOnline,
        Training,
        UltraSonic,
        UnknownDevice,
        Usound,
        Web,
        Windows,
        vCloud,
        // The phone's names in the newer code (PlatformManager, UIManager, training, chat, live video); last, so that no
        // member counts on from MobileDevice's value.
        Android = MobileDevice,
        Mobile = MobileDevice,
        Phone = MobileDevice,
    }

    /// <summary>
    /// Unknown is -1, which makes Success 0 and each later failure one higher; inserting a member
    /// shifts every following code.
    /// </summary>
    public enum LoginStatus
    {
        Unknown = -1,

        Success,

        WrongAccount,

        WrongPassword,

        DuplicateLogin,

        ApplyInfoNotConfirm,

        MaxVisitor,

        ReconnectionFailed,

        ConnectionTmeout,

        ConnectServerFailed,

        LoginTimeout,
        
        WrongRoleType,
        // Values the newer client code names.
        CannotVisitorLogin,
        Disconnected,
        None,
        OK,
        PasswordChanged,
        ServerError,
        Timeout,
        // Last: members after an alias would count on from the alias's value (None would equal WrongAccount).
        LoginSuccess = Success,
    }

    /// <summary>
    /// Values follow declaration order from 0, so reordering changes the login type sent to the
    /// server.
    /// </summary>
    public enum LoginType
    {
        Admin,
        Terminal,
        User,
        AfterSalesUser,
        UltrasoundTeaching,
        // Values the newer client code names.
        Account,
        UserNameAndPassword,
    }

    /// <summary>
    /// Unknown is -1 and Success is 0, matching the layout of LoginStatus.
    /// </summary>
    public enum LogoffStatus
    {
        Unknown = -1,

        Success,

        WrongAccount,

        WrongPassword,
        // Values the newer client code names.
        None,
    }

    /// <summary>
    /// Unknown is -1 and Success is 0; DeviceIsInSetting is 5, the last value.
    /// </summary>
    public enum OpenVideoStatus
    {
        Unknown = -1,

        Success,

        NoPermission,

        FailRequestChannel,

        FailPushStream,

        FailPushMessage,

        DeviceIsInSetting,
        // Values the newer client code names.
        Ok,
    }

    public enum PosterImageFormat
    {
        Png,
        Jpeg,
        Bmp,
        Gif
    }

    /// <summary>
    /// Values are positional from 0, so appending is the only change that keeps existing stored
    /// types.
    /// </summary>
    public enum PosterWebInterfaceType
    {
        QuadaVia,
        Lorlatro,
        CalneRen,
        DorsaVo,
        ZalriTix,
    }

    public enum ProcessSource
    {
        /// <summary>
        /// 客户端
        /// </summary>
        FromClient,

        /// <summary>
        /// 终端显示界面
        /// </summary>
        FromTerminal
    }

    /// <summary>
    /// UnSet is 0, so a default or missing value reads as not yet judged rather than qualified.
    /// </summary>
    public enum QualifiedState
    {
        UnSet,

        Qualified,

        UnQualified,
        // Values the newer client code names.
        AllQualifiedWithQC,
        NonQualified,
        PartQualifiedWithQC,
        Pending,
        Unknown,
        Unqualified,
    }

    public enum RecordFilterType
    {
        /// <summary>
        /// 实时
        /// </summary>
        RealTime,

        /// <summary>
        /// 缓存/可用
        /// </summary>
        Available,

        /// <summary>
        /// 待办
        /// </summary>
        ToDo,

        /// <summary>
        /// 已办
        /// </summary>
        Finished,

        /// <summary>
        /// 全部
        /// </summary>
        All,
        // Values the newer client code names.
        Unknown,
        WorkList,
        // The newer client code's names of the to-do and finished filters.
        Checked = Finished,
        Favorite = Finished,
        Todo = ToDo,
    }

    /// <summary>
    /// Numbering starts at 1 and runs to UpdateMonitorRGB at 15; zero is not a named operation.
    /// </summary>
    public enum RemoteMaintenanceType
    {
        /// <summary>
        /// 获取日志
        /// </summary>
        GetLog = 1,

        /// <summary>
        /// 推送补丁
        /// </summary>
        PushPatch,

        /// <summary>
        /// 执行API
        /// </summary>
        RunExecuteApi,

        /// <summary>
        /// 创建测试请求
        /// </summary>
        CreateNewRequest,

        /// <summary>
        /// 测试创建窗口
        /// </summary>
        TestCreateWindow,

        /// <summary>
        /// 测试多文件
        /// </summary>
        TestMultiFile,

        /// <summary>
        /// 测试任务列表
        /// </summary>
        TestSchedule,

        /// <summary>
        /// 测试任务
        /// </summary>
        TestStart,

        /// <summary>
        /// 测试单任务
        /// </summary>
        TestStartSingle,
        
        /// <summary>
        /// 执行超声调脚本
        /// </summary>
        ExecuteProbeApplication,

        /// <summary>
        /// 获取终端截屏
        /// </summary>
        GetTerminalScreenShot,

        /// <summary>
        /// 执行超声调参工具集
        /// </summary>
        ExecuteProbeApplicationSetting,

        /// <summary>
        /// 执行系统设置
        /// </summary>
        ExecuteSystemSetting,

        /// <summary>
        /// 执行打印机设置
        /// </summary>
        ExecutePrinterSetting,

        /// <summary>
        /// 数据校准
        /// </summary>
        UpdateMonitorRGB,
        // Values the newer client code names.
        ExecuteApis,
        GetScreenShot,
        PrintSetting,
        ProbeApplication,
    }

    public enum ReportPosterState
    {
        /// <summary>
        /// 未海报化
        /// </summary>
        UnDo,

        /// <summary>
        /// 海报化成功
        /// </summary>
        Successful,

        /// <summary>
        /// 海报化失败
        /// </summary>
        Failed
    }

    public enum ReportServerType
    {
        /// <summary>
        /// 默认存储服务器
        /// </summary>
        DefaultStorageServer,

        /// <summary>
        /// 回退报告存储机制 
        /// </summary>
        ReportUrl,
        // Values the newer client code names.
        ReportStorage,
        ReportWebSite,
    }

    /// <summary>
    /// Explicit values 0 to 2 fix each role's code on the wire.
    /// </summary>
    public enum RoleType
    {
        Student = 0,
        Assistant = 1,
        Teacher = 2,
        // Values the newer client code names.
        Expert,
        OutpatientSpecialist,
    }

    /// <summary>
    /// Codes run from OK at 0 to ShareTerminalExpired at 18 in declaration order; new states must
    /// be appended.
    /// </summary>
    public enum RtcLiveState
    {
        /// <summary>
        /// 正常发送消息+拉rtc地址
        /// </summary>
        OK,

        /// <summary>
        /// 终端请求对方推流
        /// </summary>
        TerminalRequestPush,

        /// <summary>
        /// 终端正在直播中
        /// </summary>
        TerminalIsLiving,

        /// <summary>
        /// 客户端终端请求对方推流超时
        /// </summary>
        TerminalPushTimeout,

        /// <summary>
        /// 服务器繁忙
        /// </summary>
        ServiceIsBusy,

        /// <summary>
        /// 未认证的账号
        /// </summary>
        AccountUnauthenticated,

        /// <summary>
        /// 对方账号不存在
        /// </summary>
        FriendsAccountIsNotExsiting,

        /// <summary>
        /// 终端正在直播中
        /// </summary>
        TerminalIsLivingInOtherRoom,

        /// <summary>
        /// 终端账号不存在
        /// </summary>
        TerminalNotExist,

        /// <summary>
        /// 终端不在线
        /// </summary>
        TerminalOffLine,

        /// <summary>
        /// 获取RTC地址为空
        /// </summary>
        RtcUrlIsEmpty,

        /// <summary>
        /// The members from here to TalkIsBusy have no description; their meaning comes only from
        /// their names.
        /// </summary>
        FriendsAccountIsOffline,

        OtherIsBusy,

        Ignore,

        TalkIsBusy,

        /// <summary>
        /// 终端拒绝
        /// </summary>
        TerminalRequestError,

        /// <summary>
        /// 请求超时
        /// </summary>
        TerminalRequestTimeout,

        /// <summary>
        /// 取消
        /// </summary>
        Cancelled,

        /// <summary>
        /// 共享设备二维码已失效
        /// </summary>
        ShareTerminalExpired,
    }

    public enum ServerNetWork
    {
        LocalArea,
        Public
    }

    public enum ShareType
    {
        ExamImg,
        ExamVideo,
        ExamReport,
        // Values the newer client code names.
        Consultation,
        ExamImage,
        WonderfulCase,
    }

    public enum SpeakingState
    {
        Normal,
        NoSpeaking,
        // Values the newer client code names.
        Allow,
        CanSpeak,
        NoSpeak,
    }

    /// <summary>
    /// Unknown is -1 and Success is 0; DeviceIsInSetting shares its name with the one in
    /// OpenVideoStatus, but the two values differ.
    /// </summary>
    public enum StartPushStreamStatus
    {
        Unknown = -1,

        Success,

        /// <summary>
        /// ID不相同
        /// </summary>
        IdDifferent,

        /// <summary>
        /// 没有视频设备
        /// </summary>
        NoVideoDevice,

        /// <summary>
        /// 视频设备被激活有IO错误
        /// </summary>
        ActivatedVideoDeviceIoError,

        /// <summary>
        /// 推流失败
        /// </summary>
        PushFailed,

        /// <summary>
        /// 终端正在调节设备
        /// </summary>
        DeviceIsInSetting
    }

    public enum StatisticsApiType
    {
        /// <summary>
        /// 注册用户数
        /// </summary>
        RegisterUsers,

        /// <summary>
        /// 用户数增长情况
        /// </summary>
        GrowthRate,

        /// <summary>
        /// 日活用户
        /// </summary>
        OnlineUsers,

        /// <summary>
        /// 医院端机器
        /// </summary>
        HospitalUltrasounds,

        /// <summary>
        /// 云检查病例数
        /// </summary>
        RegisterCloudUltrasounds
    }

    public enum StatisticsDateType
    {
        /// <summary>
        /// 今日
        /// </summary>
        Today,

        /// <summary>
        /// 一周内
        /// </summary>
        OneWeek,

        /// <summary>
        /// 一个月内
        /// </summary>
        OneMonth,

        /// <summary>
        /// 自定义
        /// </summary>
        Customize,
        // Values the newer client code names.
        Custom,
        DateType1Month,
        DateType7Days,
    }
    /// <summary>
    /// 统计项目
    /// </summary>
    public enum StatisticsProject
    {
        /// <summary>
        /// 医院机器数目统计
        /// </summary>
        HOSPITALMACHINENUM,
        /// <summary>
        /// 设备端机上传检查量统计
        /// </summary>
        DEVICEUPLOADCASES,
        /// <summary>
        ///  人员上传报告量统计
        /// </summary>
        USERSUPLOADREPORTS,
        /// <summary>
        /// 设备端机上传采集量统计
        /// </summary>
        UPLOADREPORTS,
        /// <summary>
        /// 视频和图片占比
        /// </summary>
        VIDEOANDPICTURERATE,
        /// <summary>
        /// 各检查部位的检查量统计
        /// </summary>
        CHECKPOINTS,
        /// <summary>
        /// 超声机型统计
        /// </summary>
        MACHINEMODELS,
        /// <summary>
        /// 终端数据统计
        /// </summary>
        TERMINALDATA,
        /// <summary>
        /// 各检查类型得检查量统计
        /// </summary>
        CHECKCATEGORYS,
        // Values the newer client code names.
        ConsultationEvaluation,
        DeviceCaseUploadRank,
        DeviceModelRank,
        DeviceReportUploadRank,
        ExpertScreenshotRank,
        ExportReportData,
        MachineModel,
        NatureReportUploadProportion,
        ReportConsultationEvaluation,
        TerminalData,
    }

    /// <summary>
    /// Unknown is -1, Success 0 and Fail 1.
    /// </summary>
    public enum StopPushStreamStatus
    {
        Unknown = -1,

        Success,

        Fail
    }

    /// <summary>
    /// Progressing is 0, so a default TaskStatus reads as running.
    /// </summary>
    public enum TaskStatus
    {
        Progressing,

        Finished,

        Canceling,

        Canceled,

        Failed,
        // Values the newer client code names.
        Abnormal,
        Cancel,
        Cancelled,
        Cancelling,
        Doing,
        Fail,
        Faild,
        InProcess,
        Inprogress,
        Runniing,
        Running,
        Starting,
        // A task that finished, under the names the newer client code gives it.
        Completed = Finished,
        Success = Finished,
        Successes = Finished,
    }

    /// <summary>
    /// ExcuteApi keeps its spelling as written; renaming it would break name-based serialization.
    /// </summary>
    public enum TaskType
    {
        Connect,

        PushPatch,

        GetLog,

        /// <summary>
        /// 测试接口调用
        /// </summary>
        ExcuteApi,

        Disconnect,

        UpdateProbeApplication,

        UpdateProbeApplicationSetting,

        GetScreenshot,

        UpdateSystemSetting,

        ApplyLicense,

        /// <summary>
        /// 测试DICOM连接
        /// </summary>
        TestDicomServer,

        /// <summary>
        /// 开通试用期
        /// </summary>
        StartTrialAllOption,

        /// <summary>
        /// 更新打印机驱动
        /// </summary>
        UpdatePrinterSetting,

        /// <summary>
        /// 数据校准
        /// </summary>
        UpdateMonitorRGB,
        // Values the newer client code names.
        ApplicationScript,
        DownLoadSystemSetting,
        ExecuteApi,
        GetScreenShot,
        SetPrinterConfig,
        SystemSetting,
        TryAllOption,
        Upgrade,
        UploadLog,
        bioxAPPCrash,
    }

    public enum TeacherState
    {
        NotEnter,

        OnLine,

        OffLine,
        // Values the newer client code names.
        Deserted,
        None,
        NotOnLine,
        Presenting,
        Started,
        // The newer code's names of the states above.
        Online = OnLine,
        Offline = OffLine,
    }

    public enum TerminalAfterSalesState
    {
        Online,

        Offline
    }

    public enum TrainingRoleType
    {
        NormalUser,

        CertifiedTeacher,

        CourseRecorder,

        VideoAdmin,
        // Values the newer client code names.
        Master,
        Recorder,
        Teacher,
    }

    public enum TrainingType
    {
        Course,

        Video,
        // Values the newer client code names.
        Courseware,
        Direct,
        OnLine,
    }

    public enum UserPermissions
    {
        High,

        Low,
        // Values the newer client code names.
        Imaging,
        View,
    }

    /// <summary>
    /// Vistor keeps its spelling as written; any name-based conversion depends on that exact text.
    /// </summary>
    public enum UserTypes
    {
        Normal,

        Expert,

        Reviewer,

        WorkOrder,

        Service,

        SalesAgent,

        Vistor
    }

    public enum VidType
    {
        AlsarenVidSingle,

        ThirdVidSingle,

        AlsarenVidMovie,

        ThirdVidMovie,

        Image,

        Temperature,

        Ppg,

        TemperatureThirdPartyVid,

        PpgThirdPartyVid,
        // Values the newer client code names.
        Active,
        ActivityVideo,
        Calc,
        Cine,
        Picture,
        Raw,
        RawImage,
        Video,
        VideoId,
        // A terminal's single image and its clip, as ExamData names them (measurable, the clip a movie).
        DigitalImage = Image,
        Passive = Cine,
    }

    public enum VideoImportance
    {
        Normal,

        Importance
    }

    public enum VideoLinkItemType
    {
        User,

        UserGroup,

        Course
    }

    public enum VideoPermissions
    {
        Public,

        Private,

        LinkToCourse,

        Fee
    }

    public enum WorkOrderSource
    {
        User,

        Terminal,
        // Values the newer client code names.
        WorkList,
    }

    /// <summary>
    /// Values are positional from Ready at 0 to AlreadyTransferred at 5.
    /// </summary>
    public enum WorkOrderState
    {
        Ready,

        Executing,

        Diagnosing,

        End,

        WaitingForTransfer,
        
        AlreadyTransferred
    }
}
