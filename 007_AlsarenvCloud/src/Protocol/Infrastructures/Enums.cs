using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Infrastructures
{
    /// <summary>
    /// 账户类型
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// No explicit values, so the members are numbered by position: Admin 0, Terminal 1, User
        /// 2, AfterSalesUser 3, UltrasonicTeaching 4. Reordering or inserting a member changes the
        /// number stored or sent for every later one, so new types belong at the end.
        /// </summary>
        Admin,
        Terminal,
        User,
        AfterSalesUser,
        UltrasonicTeaching,
        // Values the newer client code names.
        终端,
    }

    /// <summary>
    /// 管理员类型
    /// </summary>
    public enum AdminType
    {
        //系统管理员
        SystemAdmin = 0,
        //资源管理员
        ResoureAdmin = 1
    }

    /// <summary>
    ///  售后用户类型
    /// </summary>
    public enum AfterSalesUserType
    {
        /// <summary>
        /// Implicit numbering gives Service 0 and SalesAgent 1. Only append new members.
        /// </summary>
        Service,
        // 销售代理
        SalesAgent
    }

    /// <summary>
    /// 用户申请状态
    /// </summary>
    public enum ApplyState
    {
        /// <summary>
        /// 未处理
        /// </summary>
        NoApproval = 0,
        /// <summary>
        /// 同意
        /// </summary>
        Passed = 1,
        /// <summary>
        /// 拒绝
        /// </summary>
        Reject = 2,
        /// <summary>
        /// 作废
        /// </summary>
        Invalid = 3,
        // Values the newer client code names.
        Agree,
        AlreadyHaveTheClass,
        Applied,
        Approved,
        Exist,
        Expecting,
        InApproval,
        None,
        NotApproved,
        NotExist,
        NotPass,
        Pass,
        Rejected,
    }

    /// <summary>
    /// 终端分配结果
    /// </summary>
    public enum AssignResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 失败
        /// </summary>
        Fail,

        /// <summary>
        /// 密码错误
        /// </summary>
        WrongPassword,

        /// <summary>
        /// 设备已经绑定
        /// </summary>
        TerminalExist,

        /// <summary>
        /// 设备不存在
        /// </summary>
        TerminalNotExist,

        /// <summary>
        /// 请求超时
        /// </summary>
        RequestTimeOut,

        /// <summary>
        /// 机构名称重复
        /// </summary>
        DuplicatedOrganizationName,

        /// <summary>
        /// 上传封面失败
        /// </summary>
        UploadCoverFail,

        /// <summary>
        /// 超过最大注册终端数量
        /// </summary>
        ExccedMaxRegisterTerminalCount,
        // Values the newer client code names: its own failures, and its names of the results above.
        InternalError,
        NotExistError,
        CoverSubmittedFailed = UploadCoverFail,
        ExccedMaxRegisterTerminalNumber = ExccedMaxRegisterTerminalCount,
        ExistIntermianlList = TerminalExist,
        FAIL = Fail,
        Failed = Fail,
        NoPermission = Fail,
        NotTerminal = TerminalNotExist,
        OK = Success,
        RequestTimeout = RequestTimeOut,
        TerminalPasswordError = WrongPassword,
    }

    /// <summary>
    /// 认证状态
    /// </summary>
    public enum AuthenticateStatus
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 错误账户
        /// </summary>
        WrongAccount,

        /// <summary>
        /// 错误密码
        /// </summary>
        WrongPassword
    }


    /// <summary>
    /// TopToBottom is pinned to 0 and BottomToTop follows implicitly as 1.
    /// </summary>
    public enum CarotidScanDirection
    {
        /// <summary>
        /// Zero is also the value of default(CarotidScanDirection), so an unset field reads as
        /// TopToBottom.
        /// </summary>
        TopToBottom = 0,
        BottomToTop
    }

    /// <summary>
    /// CarotidLeft is 0 and CarotidRight is implicitly 1. An unset value therefore reads as
    /// CarotidLeft.
    /// </summary>
    public enum CarotidScanType
    {
        /// <summary>
        /// Zero is the default value, so an unassigned field is indistinguishable from CarotidLeft.
        /// </summary>
        CarotidLeft = 0,
        CarotidRight,
        // Values the newer client code names.
        CCALeft3D,
        CCARight3D,
        Left_Carotid,
        Right_Carotid,
    }

    /// <summary>
    /// 频道描述
    /// </summary>
    public enum ChannelDescription
    {
        /// <summary>
        /// 桌面频道
        /// </summary>
        DeskChannel = 0,

        /// <summary>
        /// 上屏频道
        /// </summary>
        TerminalChannel = 1,

        /// <summary>
        /// 摄像头频道
        /// </summary>
        CameraChannel = 2,

        /// <summary>
        /// 终端 点播时的图片
        /// </summary>
        TerminalTestChannel = 3,
        // Values the newer client code names.
        Camera,
        Channel1,
        Live,
        PullAndPush,
        Terminal,
    }

    /// <summary>
    /// 聊天消息状态
    /// </summary>
    public enum ChatMessageState
    {
        /// <summary>
        /// 成功
        /// </summary>
        OK = 0,

        /// <summary>
        /// 失败
        /// </summary>
        Fail = 1,

        /// <summary>
        /// 超时
        /// </summary>
        Timeout = 2,
    }

    /// <summary>
    /// 班级状态
    /// </summary>
    public enum ClassState
    {
        /// <summary>
        /// Explicit values 0 to 2 let these states be sent as plain numbers. ClassCreated, at 0, is
        /// also what an unset field reads as.
        /// </summary>
        ClassCreated = 0,
            ClassStarted = 1,
        ClassEnded = 2
    }

    /// <summary>
    /// 系统类型
    /// </summary>
    public enum ClientOSType
    {
        /// <summary>
        /// Each platform has a fixed number: Android 0, PC 1, IOS 2, Mac 3. An unset value reads as
        /// Android.
        /// </summary>
        Android = 0,
        PC = 1,
        IOS = 2,
        Mac = 3,
        // Values the newer client code names.
        MacPC,
        WindowsPC,
    }

    /// <summary>
    /// Implicit numbering gives Doctor 0, HospitalAdmin 1, ReportEditor 2. New roles go at the end
    /// so existing values keep their meaning.
    /// </summary>
    public enum ConsultationRoleType
    {
        /// <summary>
        /// 医生
        /// </summary>
        Doctor,
        /// <summary>
        /// 医院管理员
        /// </summary>
        HospitalAdmin,
        /// <summary>
        /// 报告编辑
        /// </summary>
        ReportEditor,
        // Values the newer client code names.
        Admin,
        BackgroundAdmin,
        BlindReview,
        Central,
        ConsultationChairman,
        ConsultationMonitor,
        ConsultationPreSender,
        Editor,
        Expert,
        None,
        Primary,
        Sub,
        TerminalUser,
        UnionDoctor,
    }

    /// <summary>
    /// All values are explicit and run from 0 to 8 without gaps. Unhandled, at 0, is also the
    /// default for an unset field.
    /// </summary>
    public enum ConsultationState
    {
        /// <summary>
        /// 未处理
        /// </summary>
        Unhandled = 0,

        /// <summary>
        /// 撤回 
        /// </summary>
        Withdrawn = 1,

        /// <summary>
        /// 已处理
        /// </summary>
        Handled = 2,

        /// <summary>
        /// 会诊开始
        /// </summary>
        Started = 3,

        /// <summary>
        /// 等待报告单上传 
        /// </summary>
        WaitForReportUpload = 4,

        /// <summary>
        /// 报告单上传中
        /// </summary>
        ReportUploading = 5,

        /// <summary>
        /// 报告单已上传
        /// </summary>
        ReportUploaded = 6,

        /// <summary>
        /// 报告单上传失败 
        /// </summary>
        ReportUploadFailed = 7,

        /// <summary>
        /// 会诊过期
        /// </summary>
        Expired = 8,
        // Values the newer client code names.
        Appointmented,
        Awaiting,
        Canceled,
        Confirmed,
        Done,
        Finished,
        InDiagnosis,
        Modified,
        Qualified,
        QueuingToStart,
        Reportting,
        Sent,
        UnAppointMented,
        Unchecked,
        Unqualified,
        WaitingForConsultation,
        WaitingForQC,
        WithDraw,
    }

    /// <summary>
    /// 图片标注类型
    /// </summary>
    public enum CorrectType
    {
        /// <summary>
        /// 助教
        /// </summary>
        Assistant = 0,

        /// <summary>
        /// 导师
        /// </summary>
        Teacher,


        /// <summary>
        /// Follows Teacher implicitly, so its value is 2 (Assistant 0, Teacher 1).
        /// </summary>
        EacherOther,
    }

    /// <summary>
    /// 课程的可用性。
    /// </summary>
    public enum CourseAvailability
    {
        /// <summary>
        /// 完全可用。
        /// </summary>
        Public = 0,

        /// <summary>
        /// 受限的。需要申请通过。
        /// </summary>
        Limited = 1,

        /// <summary>
        /// 收费课程。
        /// </summary>
        Fee = 2,
        // Values the newer client code names.
        Auditorium,
        Finished,
        Invisible,
        Invitation,
        LicenseOverflow,
        Meeting,
        Private,
        PublicForever,
        PublicPasswd,
        PublicPayment,
        // The newer code's name of the fee-based course.
        FeeBased = Fee,
    }

    /// <summary>
    /// 课程过滤器。
    /// </summary>
    public enum CourseFilter
    {
        /// <summary>
        /// 订阅的课程。
        /// </summary>
        Subscribed = 0,

        /// <summary>
        /// 未订阅的课程。
        /// </summary>
        UnSubscribed = 1,

        /// <summary>
        /// 我创建的课程。
        /// </summary>
        MyCreated = 2,

        /// <summary>
        /// 已结束的课程。
        /// </summary>
        HasEnded = 3,

        /// <summary>
        /// 已关闭的课程。
        /// </summary>
        OverDue = 4,

        /// <summary>
        /// 录播课程。
        /// </summary>
        Recorder = 5,
        // Values the newer client code names.
        All,
        Course,
        // The courses the account has signed up for (the phone's subscribed tab).
        Owned = Subscribed,
    }

    /// <summary>
    /// 课程状态
    /// </summary>
    public enum CourseState
    {

        /// <summary>
        /// 未开始
        /// </summary>
        NotStarted = 0,

        /// <summary>
        /// 已经开始
        /// </summary>
        Started = 1,

        /// <summary>
        /// 已经关闭
        /// </summary>
        HasEnded = 2,

        /// <summary>
        /// 已经取消
        /// </summary>
        HasCancelled = 3,

        /// <summary>
        /// 已经过期
        /// </summary>
        Overdue = 4,

        /// <summary>
        /// 已经下线
        /// </summary>
        Offline = 5,

        /// <summary>
        /// 批准申请
        /// </summary>
        Approved = 6,

        /// <summary>
        /// 批准否决
        /// </summary>
        RejectApproval = 7,

        /// <summary>
        /// 未批准。
        /// </summary>
        NoApproval = 8,
        // Values the newer client code names.
        Annoucement,
        Apply,
        CheckedIn,
        Course,
        Deadline,
        Deserted,
        Doing,
        End,
        Expired,
        Finish,
        Finished,
        Going,
        Info,
        Interrupted,
        New,
        NotPassed,
        Passed,
        Pause,
        Paused,
        PreStarted,
        Prepare,
        Ready,
        ReadyForMinutes,
        Rehearsal,
        Scheduled,
        Start,
        Stoping,
        Study,
        Suspended,
        Unstarted,
        // The newer code's names of the states above.
        Initial = NotStarted,
        NotStart = NotStarted,
        InSession = Started,
        OnGoing = Started,
        InClass = Started,
        Ended = HasEnded,
        Canceled = HasCancelled,
        Cancelled = HasCancelled,
    }

    /// <summary>
    /// 数据套打推送web接口
    /// </summary>
    public enum DataPushWebInterfaceType
    {
        /// <summary>
        /// 数据接口
        /// </summary>
        Data = 0,

        /// <summary>
        /// 视频接口
        /// </summary>
        Video = 1,
    };

    /// <summary>
    ///  通知详细类型
    /// </summary>
    public enum DetailType
    {
        /// <summary>
        /// 命令执行成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 终端已连接
        /// </summary>
        Connected = 1,

        /// <summary>
        /// 拒绝连接
        /// </summary>
        ConnectedDeny = 2,

        /// <summary>
        /// 断开连接
        /// </summary>
        Disconnected = 3,

        /// <summary>
        /// 更新补丁拒绝
        /// </summary>
        PushPatchDeny = 4,

        /// <summary>
        /// 取消更新补丁
        /// </summary>
        PushPatchCancel = 5,

        /// <summary>
        /// 更新补丁失败
        /// </summary>
        PushPatchError = 6,

        /// <summary>
        /// 获取日志拒绝
        /// </summary>
        GetLogDeny = 7,

        /// <summary>
        /// 取消获取日志
        /// </summary>
        GetLogCancel = 8,

        /// <summary>
        /// 获取日志失败
        /// </summary>
        GetLogError = 9,

        /// <summary>
        /// 下载日志
        /// </summary>
        DownloadLog = 10,

        /// <summary>
        /// 获取日志成功
        /// </summary>
        GetLogSuccess = 11,

        /// <summary>
        /// 执行API拒绝
        /// </summary>
        ExcuteApiDeny = 12,

        /// <summary>
        /// 抓取屏幕截图失败 
        /// </summary>
        GetScreenshotError = 35,

        /// <summary>
        /// 执行API失败
        /// </summary>
        ExcuteApiError = 13,

        /// <summary>
        /// 获取交互状态超时
        /// </summary>
        TimeOut = 14,

        /// <summary>
        /// 上传日志
        /// </summary>
        UplaodLog = 15,

        /// <summary>
        /// 准备日志文件
        /// </summary>
        PropareLogFile = 16,

        /// <summary>
        /// 下载补丁
        /// </summary>
        DownLoadPacth = 17,

        /// <summary>
        /// 解压补丁文件
        /// </summary>
        ExtractPatchFile = 18,

        /// <summary>
        /// 补丁更新成功
        /// </summary>
        PushPatchSuccess = 19,

        /// <summary>
        /// 终端正忙
        /// </summary>
        TerminalBusy = 20,

        /// <summary>
        /// 自由状态
        /// </summary>
        Free = 21,

        /// <summary>
        /// 无法连接终端
        /// </summary>
        ConnectedError = 22,

        /// <summary>
        /// 版本不兼容
        /// </summary>
        VersionError = 23,

        /// <summary>
        /// 正在取消
        /// </summary>
        Canceling = 24,

        /// <summary>
        /// 用户强制解除             
        /// </summary>
        ForceDisconnect = 25,

        /// <summary>
        /// 意外情况引起的解除。
        /// </summary>
        AbnormalDisconnect = 26,

        /// <summary>
        /// 自动解除。
        /// </summary>
        AutoDisconnect = 27,

        /// <summary>
        /// 下载日志失败
        /// </summary>
        DownloadLogError = 28,

        /// <summary>
        /// 探头程序更新失败
        /// </summary>
        UpdateProbeApplicationError = 29,

        /// <summary>
        /// 启动更新探头程序设置
        /// </summary>
        UpdateProbeApplicationSetting = 30,

        /// <summary>
        /// 启动更新探头程序失败
        /// </summary>
        UpdateProbeApplicationSettingError = 31,

        /// <summary>
        /// 取消更新探头程序
        /// </summary>
        UpdateProbeApplicationSettingCancel = 32,

        /// <summary>
        /// 获取探头程序设置成功
        /// </summary>
        GetProbeApplicationSettingSuccess = 33,

        /// <summary>
        /// 更新探头程序并退出成功
        /// </summary>
        UpdateAndExitProbeApplicationSettingSuccess = 34,

        /// <summary>
        /// 获取截图成功 
        /// </summary>
        GetScreenshotSuccess = 36,

        /// <summary>
        /// 取消执行
        /// </summary>
        ExecuteApiCancel = 37,

        /// <summary>
        /// 取消更新探头程序
        /// </summary>
        UpdateProbeApplicationCancel = 38,

        /// <summary>
        /// 启动更新系统设置
        /// </summary>
        UpdateSystemSetting = 39,

        /// <summary>
        /// 启动更新系统设置失败
        /// </summary>
        UpdateSystemSettingError = 40,

        /// <summary>
        /// 取消更新系统设置
        /// </summary>
        UpdateSystemSettingCancel = 41,

        /// <summary>
        /// 更新系统设置并退出成功
        /// </summary>
        UpdateAndExitSystemSettingSuccess = 42,

        /// <summary>
        /// 获取系统设置成功
        /// </summary>
        GetSystemSettingSuccess = 43,

        /// <summary>
        /// 应用授权码成功
        /// </summary>
        ApplyLicenseSuccess = 44,

        /// <summary>
        /// 无效的授权码
        /// </summary>
        InvalidLicense = 45,

        /// <summary>
        /// 连接Dicom服务器失败。
        /// </summary>
        TestDicomServerFailed = 46,

        /// <summary>
        /// 连接Dicom服务器成功。
        /// </summary>
        TestDicomServerSuccess = 47,

        /// <summary>
        /// 解锁密码错误
        /// </summary>
        ReleaseLockWrongPassword = 48,

        /// <summary>
        /// 启动服务时出错。
        /// </summary>
        StartTrialAllOptionFaild = 49,

        /// <summary>
        /// 不完整的操作
        /// </summary>
        IncompleteOperation = 50,

        /// <summary>
        /// 终端未启动
        /// </summary>
        TerminalNotStarted = 51,

        /// <summary>
        /// 获取打印机的详细信息
        /// </summary>
        GetPrinters = 52,

        /// <summary>
        /// 启动更新打印机设置
        /// </summary>
        UpdatePrinterSetting = 53,

        /// <summary>
        /// 启动打印测试页
        /// </summary>
        PrintTestPage = 54,

        /// <summary>
        /// 启动更新打印机配置并退出
        /// </summary>
        UpdatePrinterConfiguration = 55,

        /// <summary>
        /// 获取未安装的打印机详细信息
        /// </summary>
        GetUninstalledPrinters = 56,

        /// <summary>
        /// 取消更新打印机设置开始
        /// </summary>
        UpdatePrinterSettingCancel = 57,

        /// <summary>
        /// 启动安装打印机驱动
        /// </summary>
        InstallPrinterDrive = 58,

        /// <summary>
        /// 启动下载打印机驱动
        /// </summary>
        DownloadPrinterDrive = 59,

        /// <summary>
        /// 启动解压打印机驱动
        /// </summary>
        ExtractPrinterDrive = 60,

        /// <summary>
        /// 安装打印机已取消
        /// </summary>
        InstallPrinterCancelled = 61,

        /// <summary>
        /// 删除打印机的通知消息
        /// </summary>
        DeletePrinter = 62,

        /// <summary>
        /// 获取显示器色彩值
        /// </summary>
        GetMonitorRGB = 63,

        /// <summary>
        /// 更新显示器色彩值
        /// </summary>
        UpdateMonitorRGB = 64,
        // Values the newer client code names.
        ApiCanceled,
        ApplyLicenseInvalidSystemDateResult,
        ApplyLicenseSuccessSystemDateResult,
        BeginToUpdateProbeAndApplication,
        CancelPushPatch,
        CannotContactRemoteMachine,
        CompleteDownloadFilePath,
        CompleteGetSetting,
        ConfigLowVersion,
        ConnectFail,
        ConnectFailConnected,
        ConnectionDisconnected,
        DownloadFileCancelSuccess,
        DownloadSystemSettingFail,
        DownloadSystemSettingSuccess,
        DownloadingLog,
        DownloadingPrinterDriver,
        EditSuccess,
        ErrorGetVTerminalLog,
        ExecuteApiCommandFailed,
        ExecuteDownloadFilePath,
        ExecuteErrorSystemSetting,
        ExecuteProbeApplicationError,
        ExecuteSystemSettingAccept,
        ExecuteSystemSettingError,
        ExecutingCancel,
        ExecutingGetFile,
        ExecutingPatching,
        ExitProbe,
        Finished,
        GetApiFailed,
        GetInstalledPrinters,
        GetMonitorRBG,
        GetProbeApplicationSetting,
        GetScreenShotError,
        GetScreenShotSuccess,
        HeartbeatTimeoutDisconnect,
        InstallPrinter,
        InstallPrinterDriver,
        MergePatch,
        NetworkError,
        NoMatchingTaskDetailType,
        NoNeedUpdateProbe,
        Normal,
        NotGetSetting,
        NotSupportPullCommand,
        NotSupportPullFile,
        NotifyThirdPartyDiconnect,
        Null,
        NullUpdateProbeAndApplication,
        PatchFail,
        PatchSuccess,
        PatchVersionTooLow,
        PingFalure,
        PingSucceed,
        PreparePatch,
        PushPatch,
        PushPatchDowloadAsset,
        PushPatchUploadingFile,
        ReadingFile,
        RequestLog,
        Restarted,
        SONOPOSTAbnormalDisconnect,
        SONOPOSTConnectedError,
        SearchPrinter,
        SendFileExceptionDisconnect,
        SendPatch,
        ServerError,
        StartPatch,
        Started,
        TaskCanceling,
        TaskReconnectError,
        TerminalChildProcessNotReady,
        TerminalDisconnected,
        TerminalOffline,
        TerminalVersionNotMatch,
        Timeout,
        TryAllOptionFailed,
        UpdateAndExitResult,
        UpdateMonitorRBG,
        UpdateProbeAndApplicationCanceled,
        UpdateProbeAndApplicationFailed,
        UploadFailed,
        UploadingPrinterDriver,
        UserBusy,
        WaitingSetNetwork,
        WaitingTransfer,
        WorkNormaly,
    }


    /// <summary>
    /// Implicit numbering gives Force 0, Auto 1, Abnormal 2, so an unset value reads as Force.
    /// DetailType carries its own explicit codes for the matching cases: ForceDisconnect 25,
    /// AutoDisconnect 27 and AbnormalDisconnect 26.
    /// </summary>
    public enum DisconnectType
    {
        /// <summary>
        ///  强制解除连接。
        /// </summary>
        Force = 0,

        /// <summary>
        /// 自动解除连接。
        /// </summary>
        Auto,

        /// <summary>
        /// 不正常的解除连接。
        /// </summary>
        Abnormal,
        // Values the newer client code names.
        HeartbeatTimeout,
        NetworkInterruption,
        OtherDeviceConnected,
        SendFileException,
        TerminalOffline,
        UserThirdPartyConnectNotify,
    }

    /// <summary>
    /// 人工智能诊断结果
    /// </summary>
    public enum EnumAiDiagnosisStatus
    {
        /// <summary>
        /// 没有结果
        /// </summary>
        Null = 0,

        /// <summary>
        ///  没有明显病灶
        /// </summary>
        NoObviousLesion = 1,

        /// <summary>
        /// 良性
        /// </summary>
        Benign = 2,

        /// <summary>
        /// 恶性
        /// </summary>
        Malignant = 3,

        /// <summary>
        /// 良恶性
        /// </summary>
        BenignAndMalignant = 4,
        // Values the newer client code names.
        Default,
        Found,
        None,
    }

    /// <summary>
    /// 钙化
    /// </summary>
    public enum EnumCalcificationsValue
    {
        /// <summary>
        /// 无钙化
        /// </summary>
        NoCalcifications = 0,

        /// <summary>
        /// 粗钙化
        /// </summary>
        Macrocalcifications = 1,

        /// <summary>
        /// 肿块内钙化
        /// </summary>
        CalcificationsInMass = 2,

        /// <summary>
        /// 肿块外钙化
        /// </summary>
        CalcificationsOutOfMass = 3
    }

    /// <summary>
    /// 回声类型
    /// </summary>
    public enum EnumDesEchoPatternValue
    {
        /// <summary>
        /// 无回声
        /// </summary>
        Anechoic = 0,

        /// <summary>
        /// 低回声
        /// </summary>
        Hypoechoic = 1,

        /// <summary>
        /// 等回声
        /// </summary>
        Isoechoic = 2,

        /// <summary>
        /// 高回声
        /// </summary>
        Hyperechoic = 3,

        /// <summary>
        /// 混合性
        /// </summary>
        Complex = 4
    }

    /// <summary>
    /// 病灶边界
    /// </summary>
    public enum EnumDesLesionBoundaryValue
    {
        /// <summary>
        /// 急骤性界面
        /// </summary>
        AbruptInterface = 0,

        /// <summary>
        /// 晕轮征
        /// </summary>
        EchogenicHalo = 1
    }

    /// <summary>
    /// 病灶边缘
    /// </summary>
    public enum EnumDesMarginValue
    {
        /// <summary>
        /// 边缘清晰
        /// </summary>
        Circumscribed = 0,

        /// <summary>
        /// 边缘不清晰
        /// </summary>
        NonCircumscribed = 1
    }

    /// <summary>
    /// 辅助病灶方位
    /// </summary>
    public enum EnumDesOrientationValue
    {
        /// <summary>
        /// 平行
        /// </summary>
        Parallel = 0,

        /// <summary>
        /// 不平行
        /// </summary>
        NonParallel = 1
    }

    /// <summary>
    /// 辅助病灶形状
    /// </summary>
    public enum EnumDesShapeValue
    {
        /// <summary>
        /// 椭圆形
        /// </summary>
        Oval = 0,

        /// <summary>
        /// 圆形
        /// </summary>
        Round = 1,

        /// <summary>
        /// 不规则
        /// </summary>
        Irregular = 2
    }

    /// <summary>
    /// 辅助诊断描述类型
    /// </summary>
    public enum EnumDescriptionType
    {
        /// <summary>
        /// 形状
        /// </summary>
        Shape = 0,

        /// <summary>
        /// 方位
        /// </summary>
        Orientation = 1,

        /// <summary>
        /// 回声类型
        /// </summary>
        EchoPattern = 2,

        /// <summary>
        /// 病灶边界
        /// </summary>
        LesionBoundary = 3,

        /// <summary>
        /// 边缘
        /// </summary>
        Margin = 4,

        /// <summary>
        /// 钙化
        /// </summary>
        Calcification = 5,

        /// <summary>
        /// 病灶大小
        /// </summary>
        LesionSize = 6,
        // Values the newer client code names.
        AbnormalCalcification,
        Boundary,
        ContentType,
        Diagnosis,
        Echo,
    }

    /// <summary>
    /// 人体检查组织定义
    /// </summary>
    public enum EnumOrgans
    {
        /// <summary>
        /// 空。
        /// </summary>
        Null = 0,

        /// <summary>
        /// 不确定。
        /// </summary>
        NotSpecified = 1,

        /// <summary>
        /// 乳腺（Breast）。
        /// </summary>
        Breast,

        /// <summary>
        /// 肝脏（Liver）。
        /// </summary>
        Liver,

        /// <summary>
        /// 胆囊（GB）。
        /// </summary>
        Cholecyst,
        // Values the newer client code names.
        Carotids,
        Thyroid,
    }



    /// <summary>
    /// 考试状态。
    /// </summary>
    public enum ExamState
    {

        /// <summary>
        /// 未开始。
        /// </summary>
        NotStarted = 0,

        /// <summary>
        /// 已开始。
        /// </summary>
        Started,

        /// <summary>
        /// 已经结束。
        /// </summary>
        HasEnded,

        /// <summary>
        /// 已取消。
        /// </summary>
        HasCancelled,
        // Values the newer client code names.
        Deleted,
        Ended,
        FullySubmitted,
        Over,
        Unstart,
    }

    /// <summary>
    /// 功能来源。
    /// </summary>
    public enum FeatureSource
    {
        /// <summary>
        /// 社区。
        /// </summary>
        Community = 0,

        /// <summary>
        /// Remedical。
        /// </summary>
        Remedical = 1,

        /// <summary>
        /// 直播。
        /// </summary>
        Live = 2,

        /// <summary>
        /// 教学。
        /// </summary>
        Teaching =3,

        /// <summary>
        /// 诊断术语。
        /// </summary>
        DiagnosisTerm =4,

        /// <summary>
        /// 报告模板
        /// </summary>
        ReportTemplate =5,

        /// <summary>
        /// 培训。
        /// </summary>
        Training = 6,

        /// <summary>
        /// 工单
        /// </summary>
        WorkOrder = 7,

        /// <summary>
        /// 租赁服务。
        /// </summary>
        Service = 8,

        /// <summary>
        /// 销售代理
        /// </summary>
        SalesAgent =9,

        /// <summary>
        /// 远程诊断
        /// </summary>
        RemoteDiagnosis = 10,
        // Values the newer client code names.
        CameraOnEndoscope,
        CarotidAnalysis,
        CarotidComparison,
        Chat,
        ChatPage,
        Cloud,
        DartaCaseTrainning,
        EndoScope,
        ExitVisit,
        Insight,
        LivePreviewByDevice,
        LiveSourceType,
        LiveTalking,
        Meeting,
        MultiLive,
        MultidisciplinaryDiscussion,
        None,
        Operating,
        Peri,
        Remote,
        Robotics,
        RtcChat,
        ScriptEngineRemote,
        SelfBuiltCaseCarouselMode,
        StandardCaseCarouselMode,
        TerminalLive,
        TerminalPreviewLive,
        UltrasonicMachineSetup,
        Unkown,
        WorkoutTrend,
        Xr,
        无效,
        理论培训Webrtc,
        vSlucie,
    }

    /// <summary>
    /// 用户文件表单类型。
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// 任何文件。
        /// </summary>
        Any = 0,

        /// <summary>
        /// 视频文件。
        /// </summary>
        Vid = 1
    }

    /// <summary>
    /// 性别类型
    /// </summary>
    public enum GenderType
    {
        /// <summary>
        /// 未指定。
        /// </summary>
        Unassigned = 0,

        /// <summary>
        /// 男性。
        /// </summary>
        Male = 1,

        /// <summary>
        /// 女性。
        /// </summary>
        Female = 2,
        // Values the newer client code names.
        None,
        Uknown,
    }

    /// <summary>
    /// 会诊记录过滤器。
    /// </summary>
    public interface IConsultationRecordFilter
    {
        /// <summary>
        /// 获取或者设置时间。
        /// 用于筛选会诊记录范围。
        /// </summary>
        DateTime StartDateTime { get; set; }

        /// <summary>
        /// 获取或者设置时间。
        /// 用于筛选会诊记录范围。
        /// </summary>
        DateTime EndDateTime { get; set; }

        /// <summary>
        /// 获取上级医院Id集合。
        /// 发起会诊的医院。
        /// </summary>
        IReadOnlyList<string> SuperiorHospitalIds { get; }

        /// <summary>
        /// 获取下级医院Id集合。
        /// 接受会诊的医院。
        /// </summary>
        IReadOnlyList<string> LowerHospitalIds { get; }

        /// <summary>
        /// 获取或者设置关键字。
        /// </summary>
        string Keyword { get; set; }

        /// <summary>
        /// 获取或者设置获取创建记录还是更新记录。
        /// </summary>
        bool? IsCreateTime { get; set; }
    }

    /// <summary>
    /// 图片质量。
    /// </summary>
    public enum ImageQuality
    {
        /// <summary>
        /// 高。
        /// </summary>
        High,

        /// <summary>
        /// 低。
        /// </summary>
        Low,
        // Values the newer client code names.
        Preferred,
        Speed,
    }
}
