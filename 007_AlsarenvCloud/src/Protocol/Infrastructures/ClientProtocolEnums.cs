namespace Alsaren.vCloud.Protocol.Infrastructures
{
    /// <summary>
    /// States of a live session, a member or a terminal stream, as the server reports them. Sent as its integer value.
    /// </summary>
    public enum LiveStates
    {
        Unknown,
        None,
        Idle,
        AbnormalExit,
        Accept,
        All_Occupied,
        AlreadyLivedInCurrent,
        AlreadyLivedInCurrentClient,
        AudioPublished,
        AudioUnMuted,
        Available,
        Busy_InstantCharge,
        Busy_Rejected,
        Busy_VersionTooLow,
        CHAT_CLOSED,
        CameraOfConsultationClosed,
        CameraOpenNotAllow,
        CameraPaused,
        Canceling,
        Chatting,
        Closed,
        Closing,
        CloudTerminalOffline,
        ConnectionEnableOff,
        Connectting,
        Create,
        DEVICE_BUSY,
        Decline_Rejected,
        Error,
        ExchangeDeviceOver,
        ExpireShareLink,
        Failure,
        HangedUp,
        Hangup,
        HeartBeatLose,
        HeartBeatWarning,
        Ideal,
        InBusiness,
        InLive_RTC,
        InProcess,
        Inactived,
        JustLiving,
        Live,
        LiveRecogWaiting,
        Living,
        LivingRequested,
        LivingStarted,
        LoginFailed,
        NoVideo,
        Normal,
        NotAccepted,
        NotExisted,
        NotOnline,
        OK,
        Offline,
        Offline_Reject,
        Offline_SignOut,
        Offlined,
        OnConsultation,
        OtherIsBusy,
        OtherTerminalLiving,
        PlayFailed,
        Played,
        Preparing,
        Pushing,
        Ready,
        RecipientOffline,
        RecipientRejected,
        Refuse,
        RefuseToEnterMeeting,
        Rejected,
        Requesting,
        Retreated,
        RoomNoExist,
        RoomNotExisting,
        RtcAccepted,
        RtcClosed,
        RtcSpeaking,
        RtcTransfer,
        SessionReplacing,
        Stopped,
        Succeed,
        Success,
        Sucess,
        Supported,
        TERMINAL_NOT_FOUND,
        TerminalDown,
        TerminalLiving,
        TerminalLivingOnChatTable,
        TerminalOnTheChatTable,
        TerminalPending,
        Terminated,
        VersionLow,
        VideoMuted,
        VideoUnMuted,
        // The states of an RTC chat request (RtcLiveState) that RtcClient reports.
        TerminalRequestPush,
        TerminalIsLiving,
        TerminalPushTimeout,
        ServiceIsBusy,
        AccountUnauthenticated,
        FriendsAccountIsNotExsiting,
        TerminalIsLivingInOtherRoom,
        TerminalNotExist,
        TerminalOffLine,
        RtcUrlIsEmpty,
        FriendsAccountIsOffline,
        Ignore,
        TalkIsBusy,
        TerminalRequestError,
        TerminalRequestTimeout,
        Cancelled,
        ShareTerminalExpired,
    }

    /// <summary>
    /// Streaming protocol of a live room or terminal. Sent as its integer value.
    /// </summary>
    public enum LiveProtocol
    {
        Unknown,
        Default,
        CartCamera,
        CartChannel,
        Easyr,
        Flv,
        OptPlus,
        RTMP,
        Rtc,
        Rtmp,
        TRtc,
        TUs,
        TencentTRTC,
        Web,
        WebRtc,
    }

    /// <summary>
    /// Role of a member in a training (course) live room. Sent as its integer value.
    /// </summary>
    public enum TrainningRoleTypeInChatting
    {
        Assistant,
        Consultation,
        Guest,
        Presenter,
        Student,
        Teacher,
        VideoCast,
    }

    /// <summary>
    /// Role of a member in a meeting or consultation room. Sent as its integer value.
    /// </summary>
    public enum MeetingRoleType
    {
        None,
        Administrator,
        AllFlow,
        ConsultationExpert,
        ConsultationInitiator,
        Diagnosis,
        Docotor,
        Expert,
        Initiator,
        Master,
        Mediator,
        MeetingAnchor,
        MeetingAssistant,
        MeetingRejected,
        MeetingUner,
        Patient,
        Recipient,
        Record,
        RemoteDoctor,
        RemoteMember,
        SuperExpert,
    }

    /// <summary>
    /// What happened to an item in a member or terminal list notification. Sent as its integer value.
    /// </summary>
    public enum ClientMessageOperationType
    {
        Add,
        Create,
        Delete,
        Remove,
        Update,
    }

    /// <summary>
    /// Language the client asks the server to answer in. Sent as its integer value.
    /// </summary>
    public enum LanguageType
    {
        Unknown,
        Chinese,
        English,
        Portuguese,
        Romanian,
        UnSupport,
    }

    /// <summary>
    /// Extra authentication an account needs at login. Sent as its integer value.
    /// </summary>
    public enum LoginAuthType
    {
        None,
    }

    /// <summary>
    /// How the client shows a customised hint. Sent as its integer value.
    /// </summary>
    public enum ClientTipTypes
    {
        MessageBox,
        ToastMessage,
    }

    /// <summary>
    /// Kind of a custom report label. Sent as its integer value.
    /// </summary>
    public enum CustomLabelType
    {
        DefaultLabel,
    }

    /// <summary>
    /// Adding or removing meeting members. Sent as its integer value.
    /// </summary>
    public enum MessageOperateType
    {
        Add,
        Delete,
    }

    /// <summary>
    /// Share state of a training room view. Sent as its integer value.
    /// </summary>
    public enum TrainingShareStates
    {
        Disabled,
        Enabled,
        Start,
        Stop,
    }

    /// <summary>
    /// What a training room member shares. Sent as its integer value.
    /// </summary>
    public enum TrainingShareType
    {
        Folder,
        Screen,
        Terminal,
    }

    /// <summary>
    /// Quality-control state of an exam record. Sent as its integer value.
    /// </summary>
    public enum QualityType
    {
        CloseQC,
        NormalCase,
        QC,
        Qualified,
        Uqualified,
    }

    /// <summary>
    /// Follow-up state of a consultation. Sent as its integer value.
    /// </summary>
    public enum FollowUpVisitStatus
    {
        HaveBeenFollowedUp,
        HaveNotFollowedUpYet,
        WaitingForFollowUp,
    }

    /// <summary>
    /// Grade of a consultation evaluation. Sent as its integer value.
    /// </summary>
    public enum EvaluateGrade
    {
        General,
        Poor,
        Satisfied,
        Unqualified,
    }

    /// <summary>
    /// How lecture contest entries are ranked. Sent as its integer value.
    /// </summary>
    public enum LectureContestRankMethod
    {
        Random,
        Vote,
    }

    /// <summary>
    /// How a live pull adds data. Sent as its integer value.
    /// </summary>
    public enum LiveDataMode
    {
        Append,
        终端和摄像头混合成1路RTMP,
    }

    /// <summary>
    /// Names of the channels of a multi-channel terminal. Sent as its integer value.
    /// </summary>
    public enum LiveChannelCategory
    {
        Camera,
        Terminal,
        摄像头,
        终端,
    }

    /// <summary>
    /// Answer to adding a course assistant. Sent as its integer value.
    /// </summary>
    public enum AddCourseAssistantState
    {
        ParticipantsCannotBeAdded,
        ParticipantsExist,
        PermissionDeniedAsGuest,
        PermissionDeniedAsTeacher,
        Success,
        UnknowError,
        UserExist,
    }

    /// <summary>
    /// Answer to adding a course guest. Sent as its integer value.
    /// </summary>
    public enum AddCourseGuestState
    {
        ParticipantsExist,
        PermissionDeniedAsAssistant,
        PermissionDeniedAsTeacher,
        Success,
        UnknowError,
        UserExist,
    }

    /// <summary>
    /// Answer to changing the members of a course meeting. Sent as its integer value.
    /// </summary>
    public enum OperateCoursetMeetingState
    {
        CantAddAssistant,
        CantAddTeacher,
        CourseAlreadyStarted,
        CourseHasEnded,
        Fail,
        ParticipantsCannotBeAdd,
        Successful,
        UserNameDuplicated,
    }

    /// <summary>
    /// Labels a course video carries. Sent as its integer value.
    /// </summary>
    public enum VideoLabels
    {
        允许绑定课件,
        公开课,
        禁止截图,
    }

    /// <summary>
    /// Where a terminal record was made. Sent as its integer value.
    /// </summary>
    public enum TerminalRecordSource
    {
        SonoSite,
    }

    /// <summary>
    /// What a banner opens, or what happened to a remote host. Sent as its integer value. No caller names a value.
    /// </summary>
    public enum OperationType
    {
    }

    /// <summary>
    /// Role of a member in a course. Sent as its integer value.
    /// </summary>
    public enum CourseRole
    {
        None,
        Assistant,
        Audience,
        Guest,
        LdapUser,
        Lecturer,
        LocalUser,
        Participant,
        Provider,
        Student,
        Teacher,
        YisiUser,
    }

    /// <summary>
    /// Order of a standardized video list. Sent as its integer value.
    /// </summary>
    public enum StandardizedVideoSortType
    {
        Hottest,
        InstructorStandardized,
        StudyTime,
        UploadTime,
    }

    /// <summary>
    /// Kind of terminal file a shared best case carries. Sent as its integer value. No caller names a value.
    /// </summary>
    public enum TerminalFileType
    {
    }

    /// <summary>
    /// Who may see a shared best case. Sent as its integer value. No caller names a value.
    /// </summary>
    public enum BestCasePermissions
    {
    }

    /// <summary>
    /// Edition of a remote-maintenance (Sonopost) terminal. Sent as its integer value.
    /// </summary>
    public enum SonopostVersonEnum
    {
        Commercialization,
    }

    /// <summary>
    /// Kind of storage a file token points to. The TCP vCloud storage has several names (VCloud,
    /// LocalCloud, FastDFS, VCloudStorage), as has the HTTP object storage (ObjectStorage, UFile,
    /// CloudStorage); the names of one kind share a value.
    /// </summary>
    public enum StorageType
    {
        VCloud = 0,
        LocalCloud = VCloud,
        FastDFS = VCloud,
        VCloudStorage = VCloud,
        ObjectStorage = 1,
        UFile = ObjectStorage,
        CloudStorage = ObjectStorage,
        SelfCenter = 2,
        Legacy = 3,
    }

    /// <summary>
    /// Abnormal state of an AI-detected object. No caller names a value; the server's integer passes through.
    /// </summary>
    public enum EnumAbnormalStateType
    {
        Unknown,
    }

    /// <summary>
    /// What an AI-detected abnormality is about. No caller names a value; the server's integer passes through.
    /// </summary>
    public enum EnumAbnormalSubjectType
    {
        Unknown,
    }

    /// <summary>
    /// Level of an AI-detected abnormality. No caller names a value; the server's integer passes through.
    /// </summary>
    public enum EnumAbnormalLevelType
    {
        Unknown,
    }
}
