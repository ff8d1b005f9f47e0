using System;
using System.Linq;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client
{
    /// <summary>
    /// CCR errors.
    /// </summary>
    class CCR
    {
        /// <summary>
        /// Codes are numbered from Int32.MinValue upward in declaration order, so every value is
        /// negative and depends on its position. SessionUnauthenticated is -2147483648,
        /// AccountUnauthenticated is -2147483647, LeafUnauthenticated is -2147483646 and
        /// TableNotExits is -2147483645. Inserting, removing or reordering a member shifts the code
        /// of every later member, so a peer built against the old list would read a different error
        /// for the same number. Add new members only at the end, after GetAIDiagnosisDataFail.
        /// Counting up from the minimum leaves more than two billion values before zero, so
        /// appending cannot overflow into the non-negative range. The enum is private, so callers
        /// see only the int carried by each ErrorResult below and never the member names.
        /// </summary>
        private enum CCRCode
        {
            /// <summary>
            /// Session 未经鉴权。
            /// </summary>
            SessionUnauthenticated = Int32.MinValue,
            /// <summary>
            /// 账户未经鉴权。
            /// </summary>
            AccountUnauthenticated,
            /// <summary>
            /// 叶子未经鉴权。
            /// </summary>
            LeafUnauthenticated,
            /// <summary>
            /// 请求的表格（数据库）不存在。
            /// </summary>
            TableNotExits,
            /// <summary>
            /// 不能创建表格（数据库）。
            /// </summary>
            CanNotCreateTable,
            /// <summary>
            /// 请求的文件令牌不存在。
            /// </summary>
            StorageFileTokenNotExists,
            /// <summary>
            /// 请求的云端文件不存在。
            /// </summary>
            StorageFileNotExists,
            /// <summary>
            /// 给定的账户不存在。
            /// </summary>
            GivenAccountNotExists,
            /// <summary>
            /// 不允许对象。
            /// </summary>
            NotAllowedTarget,
            /// <summary>
            /// 提交申请失败。
            /// </summary>
            ApplyFailed,
            /// <summary>
            /// 接受申请失败。
            /// </summary>
            AcceptApplyFailed,
            /// <summary>
            /// 申请已经存在。
            /// </summary>
            ApplyExist,
            /// <summary>
            /// 好友申请已经被处理。
            /// </summary>
            FriendApplyByOtherExist,
            /// <summary>
            /// 删除好友失败。
            /// </summary>
            DeleteFriendFailed,
            /// <summary>
            /// 创建群失败。
            /// </summary>
            CreateGroupFailed,
            /// <summary>
            /// 修改群名失败。
            /// </summary>
            ChangeGroupNameFailed,
            /// <summary>
            /// 加入群失败。
            /// </summary>
            JoinToGroupFailed,
            /// <summary>
            /// 退出群失败。
            /// </summary>
            LeaveFromGroupFailed,
            /// <summary>
            /// 获取用户详细信息失败。
            /// </summary>
            GetUserAddressDetailFailed,
            /// <summary>
            /// 获取群详细信息失败。
            /// </summary>
            GetGroupAddressDetailFailed,
            /// <summary>
            /// 解散群失败。
            /// </summary>
            DismissGroupFailed,
            /// <summary>
            /// 查找用户基本信息列表失败。
            /// </summary>
            FindUserAddressesFailed,
            /// <summary>
            /// 查找群基本信息列表失败。
            /// </summary>
            FindGroupAddressesFailed,
            /// <summary>
            /// 获取系统消息失败。
            /// </summary>
            GetSystemMessagesFailed,
            /// <summary>
            /// 获取系统消息回执失败。
            /// </summary>
            GetSystemMessagesReplyFailed,
            /// <summary>
            /// 修改账户密码失败。
            /// </summary>
            ChangeAccountPasswordFailed,
            /// <summary>
            /// 修改头像失败。
            /// </summary>
            ChangeHeadImageFailed,
            /// <summary>
            /// find user's extention info failed。
            /// </summary>
            FindUserExtentionInfoesFail,
            /// <summary>
            /// 修改群成员列表失败。
            /// </summary>
            ChangeGroupMembersFailed,
            /// <summary>
            /// 验证聊天表失败。
            /// </summary>
            ValidationChatTables,
            /// <summary>
            /// 群不存在。
            /// </summary>
            GroupNotExist,
            /// <summary>
            /// 创建注册信息失败。
            /// </summary>
            CreateRegistInfoFail,
            /// <summary>
            /// 通过手机号码查询账号失败。
            /// </summary>
            GetAccountsByPhonesFailed,
            /// <summary>
            /// rd用户登录失败。
            /// </summary>
            RdUserLoginFailed,
            /// <summary>
            /// 增加检查记录失败
            /// </summary>
            AddTerminalRecordFail,
            /// <summary>
            /// 增加数据失败
            /// </summary>
            AddTerminalDataFail,
            /// <summary>
            /// 获取终端检查记录失败
            /// </summary>
            GetTerminalRecordsFail,
            /// <summary>
            /// 获取终端数据失败
            /// </summary>
            GetTerminalDatasFail,
            /// <summary>
            /// 领取终端记录失败
            /// </summary>
            ObtainTerminalRecordFail,
            /// <summary>
            /// 完成终端记录失败
            /// </summary>
            FinishTerminalRecordFail,
            /// <summary>
            /// 删除检测记录失败
            /// </summary>
            DeleteFinishedTerminalRecordFail,
            /// <summary>
            /// 获取待办的终端记录失败
            /// </summary>
            CheckTodoTerminalRecordFail,
            /// <summary>
            /// 获取终端数据预览图失败
            /// </summary>
            GetTerminalDatasPreviewImagesFail,
            /// <summary>
            /// 获取终端记录数据评论失败
            /// </summary>
            GetTerminalRecordDataCommentsFail,
            /// <summary>
            /// 增加终记录数据评论失败
            /// </summary>
            AddTerminalRecordDataCommentFail,
            /// <summary>
            /// 删除终记录数据评论失败
            /// </summary>
            DeleteTerminalRecordDataCommentFail,
            /// <summary>
            /// 更新终记录数据评论失败
            /// </summary>
            UpdateTerminalRecordDataCommentFail,
            /// <summary>
            /// 获取工单失败
            /// </summary>
            GetWorkOrdersFail,
            /// <summary>
            /// 超出工单分配总数限制
            /// </summary>
            OutOfWorkOrderNumber,
            /// <summary>
            /// 获取检测结果失败
            /// </summary>
            GetDiagnosisResultsFailed,
            /// <summary>
            /// 获取具有指定标记的检测结果的所有检测数据失败
            /// </summary>
            GetDatasHaveCommentFailed,
            /// <summary>
            /// 获取有上一条同类型检测结果的检测数据失败
            /// </summary>
            GetTerminalDataFailed,
            /// <summary>
            /// 获取检测结果失败
            /// </summary>
            GetDiagnosisResultFailed,
            /// <summary>
            /// 获取组织内正在参与工单的用户信息失败
            /// </summary>
            GetUsersByOrganizationFailed,
            /// <summary>
            /// 获取报告文件失败
            /// </summary>
            GetReportFileFailed,
            /// <summary>
            /// 增加报告图片失败
            /// </summary>
            AddReportImageFailed,
            /// <summary>
            /// 增加报告失败
            /// </summary>
            AddReportFailed,
            /// <summary>
            /// 更新报告失败
            /// </summary>
            UpdateReportFailed,
            /// <summary>
            /// 获取报告失败
            /// </summary>
            GetReportFailed,
            /// <summary>
            /// 获取报告列表失败
            /// </summary>
            GetReportsFailed,
            /// <summary>
            /// SAAS
            /// 获取预约配置项失败。
            /// </summary>
            GetWorkOrderAppoTimesFailed,
            /// <summary>
            /// SAAS
            /// 获取扩展信息失败。
            /// </summary>
            LoadOrganizationExtendedInfoFailed,
            /// <summary>
            /// SAAS
            /// 更新工单失败。
            /// </summary>
            UpdateWorkOrderFailed,
            /// <summary>
            /// SAAS
            /// 工单状态不是准备就绪
            /// </summary>
            WorkOrderIsNotInReadyState,
            /// <summary>
            /// SAAS
            /// 终端已经被删除
            /// </summary>
            TerminalAlreadyDeleted,
            /// <summary>
            /// SAAS
            /// 根据所给工单Id获取检测结果失败。
            /// </summary>
            GetDiagnosisResultsByWorkOrderIdFailed,
            /// <summary>
            /// SAAS
            /// 根据终端Id获取终端所在套餐所包含的检查项失败。
            /// </summary>
            GetDiagnosisPackagesWithTerminalIdFailed,
            /// <summary>
            /// 通过用户Id获取用户信息失败。
            /// </summary>
            FindUserFail,

            /// <summary>
            /// SAAS
            /// 获取服务人员的所有权限下的终端信息
            /// </summary>
            GetTerminalsBySaleUserIdFailed,
            /// <summary>
            /// 创建补丁失败
            /// </summary>
            CreatePatchFailed,
            /// <summary>
            /// 删除补丁失败
            /// </summary>
            DeletePatchFailed,
            /// <summary>
            /// 检查补丁名失败
            /// </summary>
            CheckPatchNameFailed,
            /// <summary>
            /// 获取补丁失败
            /// </summary>
            GetPatchesFailed,
            /// <summary>
            /// 发送命令失败
            /// </summary>
            SendCommandFailed,
            /// <summary>
            /// 完成遥控失败
            /// </summary>
            RemoteControlCompleteFailed,
            /// <summary>
            /// 获取会话用户失败
            /// </summary>
            GetUserByRequestFailed,
            /// <summary>
            /// 找不到服务商
            /// </summary>
            NoTerminalsProvider,
            /// <summary>
            /// 有未完成的、不是就绪状态的终端
            /// </summary>
            HaveNotReadyTerminal,
            /// <summary>
            /// 获取售后人员信息失败
            /// </summary>
            GetAfterSaleUserInfoFailed,
            /// <summary>
            /// 检查已完成的终端记录是否存在失败
            /// </summary>
            CheckFinishedTerminalRecordFailed,
            /// <summary>
            /// 创建海报报告历史记录失败
            /// </summary>
            CreatePosterReportHistoryFailed,
            /// <summary>
            /// 获取文件失败、不支持大文件
            /// </summary>
            NotSupportBigFile,
            /// <summary>
            /// 完成检查数据失败
            /// </summary>
            TerminalRecordFinishedFail,
            /// <summary>
            /// 保存云端文件信息失败
            /// </summary>
            SaveStorageFileInfoFailed,

            /// <summary>
            /// 获取检查记录数据失败。
            /// </summary>
            GetTerminalRecordFailed,

            /// <summary>
            /// 终端密码错误
            /// </summary>
            TerminalPassordWrong,

            /// <summary>
            /// 添加终端失败
            /// </summary>
            CanNotAddTerminal,

            /// <summary>
            /// 分配终端Provider失败
            /// </summary>
            AssignUserTerminalFail,
            /// <summary>
            /// 删除终端Provider失败
            /// </summary>
            CanNotDeleteUserTerminal,
            /// <summary>
            /// 终端已经属于其他人
            /// </summary>
            TerminalExist,
            /// <summary>
            /// 找不到终端
            /// </summary>
            FindTerminalFail,
            /// <summary>
            /// 终端名字已存在
            /// </summary>
            TermianlNameExist,
            /// <summary>
            /// 获取课程列表失败
            /// </summary>
            GetCoursesFailed,
            /// <summary>
            /// 直播课程已经开始，不能再修改
            /// </summary>
            CourseAlreadyStarted,
            /// <summary>
            /// 课程名称已经存在。
            /// </summary>
            DuplicatedName,
            /// <summary>
            /// Find Organization infos Fail.
            /// </summary>
            FindOrganizationInfosFail,
            /// <summary>
            /// Start Course Fail.
            /// </summary>
            StartCourseFail,
            /// <summary>
            /// FinishCourseFail.
            /// </summary>
            FinishCourseFail,
            /// <summary>
            /// 设置发言状态失败。
            /// </summary>
            SetSpeakingStateFail,
            /// <summary>
            /// 设置助理失败。
            /// </summary>
            SetAssistantFail,
            /// <summary>
            /// 当前直播不在发言状态。
            /// </summary>
            NoSpeaking,
            /// <summary>
            /// Update Terminal Cover Fail。
            /// </summary>
            UpdateCoverFail,
            /// <summary>
            /// 获取我所属的频道失败。
            /// </summary>
            FindCourseChannelsFail,
            /// <summary>
            /// 修改课程申请状态失败
            /// </summary>
            ChangeCourseApplyStateFail,
            /// <summary>
            /// 删除已申请的课程失败。
            /// </summary>
            DeleteAppliedCoursesFail,
            /// <summary>
            /// 修改课程信息失败
            /// </summary>
            ChangeCourseInfoFail,
            /// <summary>
            /// 修改课程状态失败
            /// </summary>
            ChangeCourseStateFail,
            /// <summary>
            /// 取消已经报名的课程失败
            /// </summary>
            CancelSignedUpCourseFail,
            /// <summary>
            /// 报名直播课程失败
            /// </summary>
            SignUpCourseFail,
            /// <summary>
            /// 申请直播课程失败。
            /// </summary>
            ApplyCourseFail,
            /// <summary>
            /// 获取频道对应的课程的成员失败
            /// </summary>
            FindCourseMembersFail,
            /// <summary>
            /// 已经报名的课程的报名截止时间已经过期
            /// </summary>
            CourseSignedUpDeadlineHasBeenUp,
            /// <summary>
            /// 根据token去云端获取文件失败
            /// </summary>
            GetFileFromStorageServerFailed,
            /// <summary>
            /// 压缩文件失败
            /// </summary>
            CompressFileFailed,
            /// <summary>
            /// 更改终端failed
            /// </summary>
            ChangeTerminalFail,
            /// <summary>
            /// 开始时间还没到
            /// </summary>
            StartTimeNotArrived,
            /// <summary>
            /// 课程未通过申请
            /// </summary>
            CourseApplyNotPassed,
            /// <summary>
            /// 课程未开始
            /// </summary>
            CourseNotStart,
            /// <summary>
            /// 课程已经结束
            /// </summary>
            CourseHasEnded,
            /// <summary>
            /// 进入课程失败
            /// </summary>
            EnterClassFail,
            /// <summary>
            /// 课程已经被申请
            /// </summary>
            CourseHasApprovedOrInApproval,
            /// <summary>
            /// 注册终端数量超出最大值
            /// </summary>
            ExccedMaxRegisterTerminalNumber,
            /// <summary>
            /// 增加显示的频道失败
            /// </summary>
            AddDisplayChannelFail,
            /// <summary>
            /// 课程已过期
            /// </summary>
            CourseOverdue,
            /// <summary>
            /// 上传视频失败
            /// </summary>
            UploadVideoFail,
            /// <summary>
            /// 获取视频失败
            /// </summary>
            FindVideosByUserIdFail,
            /// <summary>
            /// 开始课程提前失败
            /// </summary>
            StartCourseInAdvanceFail,
            /// <summary>
            /// 删除终端记录失败
            /// </summary>
            DeleteTerminalRecordFailed,
            /// <summary>
            /// 终端更改启动直播开关失败
            /// </summary>
            ChangeTerminalSupportLiveFail,
            /// <summary>
            /// 其他人正在发言，占线中
            /// </summary>
            IsBusy,
            /// <summary>
            /// 另外给发言请求增加一个返回值，用来表明这个终端已经在和其他人语音了，用于重连时，重新绑定发言状态
            /// </summary>
            AlreadyStarted,
            /// <summary>
            /// 改变课程活跃状态失败
            /// </summary>
            ChangeLiveActiveFail,
            /// <summary>
            /// 更新补丁信息失败
            /// </summary>
            UpdatePatchInfoFail,
            /// <summary>
            /// 终端被占用，申请失败
            /// </summary>
            TerminalBusy,
            /// <summary>
            /// 终端被其他人修改
            /// </summary>
            TerminalInfoChanged,
            /// <summary>
            /// 保存log到服务端失败
            /// </summary>
            WriteLogFail,
            /// <summary>
            /// 添加脚本失败
            /// </summary>
            AddScriptFail,
            /// <summary>
            /// 删除脚本失败
            /// </summary>
            DeleteScriptFail,
            /// <summary>
            /// 更新脚本失败
            /// </summary>
            UpdateScriptFail,
            /// <summary>
            /// 查询所有脚本失败
            /// </summary>
            GetAllScriptFail,
            /// <summary>
            /// 运行脚本失败
            /// </summary>
            RunScriptFail,
            /// <summary>
            /// 找不到脚本
            /// </summary>
            FindScriptFail,
            /// <summary>
            /// 无参数的错误
            /// </summary>
            ParamsFault,
            /// <summary>
            /// 云端获取统计信息失败
            /// </summary>
            StatisticsFail,
            /// <summary>
            /// 统计信息api接口不存在
            /// </summary>
            StatisticsApiNotExist,
            /// <summary>
            /// 添加颈动脉3D模型失败
            /// </summary>
            AddCarotid3DModelFail,
            /// <summary>
            /// 获取颈动脉3D模型失败
            /// </summary>
            GetCarotid3DModelFail,
            /// <summary>
            /// 分发记录已存在
            /// </summary>
            DistributionRecordExist,
            /// <summary>
            /// 提交不在有效时间内
            /// </summary>
            SubmitNotWithinValidTime,
            /// <summary>
            /// 视频分享已过期
            /// </summary>
            ShareTimeOut,

            /// <summary>
            /// 视频分享已过期
            /// </summary>
            ShareTerminalVideoExpired,

            /// <summary>
            /// 获取视频类别失败
            /// </summary>
            FindVideoCategoriesFail,

            /// <summary>
            /// 账户不存在
            /// </summary>
            WrongAccount,

            /// <summary>
            /// 账号角色类型错误
            /// </summary>
            WrongRoleType,

            /// <summary>
            /// 权限不足
            /// </summary>
            InsufficientAuthority,

            /// <summary>
            /// 服务异常
            /// </summary>
            ServiceException,

            /// <summary>
            /// 调用方离线
            /// </summary>
            Offline,

            /// <summary>
            /// 完成就诊数据失败
            /// </summary>
            FinishConsultationRecordFailed,

            /// <summary>
            /// 更新APP失败
            /// </summary>
            UpdateTerminalVersionFailed,

            /// <summary>
            /// 获取打印列表
            /// </summary>
            GetPrinterDrivesFailed,

            /// <summary>
            /// 添加
            /// </summary>
            CreatePrinterDriveFailed,

            /// <summary>
            /// 检查名称
            /// </summary>
            CheckPrinterDriveNameFailed,

            /// <summary>
            /// 报告编辑器离线
            /// </summary>
            ReportEditorOffLine,

            /// <summary>
            /// 推送图片
            /// </summary>
            PushImageFail,

            /// <summary>
            /// 保存失败
            /// </summary>
            UpdateFail,

            /// <summary>
            /// 获取Ai检查报告数据
            /// </summary>
            GetAIDiagnosisDataFail,
            NoSupportApplyCourseMeeting,
        }

        /// <summary>
        /// 成功的结果。
        /// </summary>
        public static OKResult OK { get; } = new OKResult();

        /// <summary>
        /// 错误结果：Session 未经鉴权。
        /// </summary>
        public static ErrorResult SessionUnauthenticated { get; } = new ErrorResult((int)CCRCode.SessionUnauthenticated, "Session unauthenticated.");

        /// <summary>
        /// 错误结果：账户未经鉴权。
        /// </summary>
        public static ErrorResult AccountUnauthenticated { get; } = new ErrorResult((int)CCRCode.AccountUnauthenticated, "Account unauthenticated.");

        /// <summary>
        /// 错误结果：叶子未经鉴权。
        /// </summary>
        public static ErrorResult LeafUnauthenticated { get; } = new ErrorResult((int)CCRCode.LeafUnauthenticated, "Leaf unauthenticated.");

        /// <summary>
        /// 错误结果：请求的表格（数据库）不存在。
        /// </summary>
        public static ErrorResult TableNotExits { get; } = new ErrorResult((int)CCRCode.TableNotExits, "Table does not exit.");

        /// <summary>
        /// 错误结果：不能创建表格（数据库）。
        /// </summary>
        public static ErrorResult CanNotCreateTable { get; } = new ErrorResult((int)CCRCode.CanNotCreateTable, "Can not create the table.");

        /// <summary>
        /// 错误结果：请求的文件令牌不存在。
        /// </summary>
        public static ErrorResult StorageFileTokenNotExists { get; } = new ErrorResult((int)CCRCode.StorageFileTokenNotExists, "Storage file token does not exit.");

        /// <summary>
        /// 错误结果：请求的云端文件不存在。
        /// </summary>
        public static ErrorResult StorageFileNotExists { get; } = new ErrorResult((int)CCRCode.StorageFileNotExists, "Storage file does not exit.");

        /// <summary>
        /// 错误结果：给定的账户不存在。
        /// </summary>
        public static ErrorResult GivenAccountNotExists { get; } = new ErrorResult((int)CCRCode.GivenAccountNotExists, "The given account does not exist.");

        /// <summary>
        /// 错误结果：不允许对象。
        /// </summary>
        public static ErrorResult NotAllowedTarget { get; } = new ErrorResult((int)CCRCode.NotAllowedTarget, "The given account does not exist.");

        /// <summary>
        /// 错误结果：提交申请失败。
        /// </summary>
        public static ErrorResult ApplyFailed { get; } = new ErrorResult((int)CCRCode.ApplyFailed, "Apply failed.");

        /// <summary>
        /// 错误结果：接受申请失败。
        /// </summary>
        public static ErrorResult AcceptApplyFailed { get; } = new ErrorResult((int)CCRCode.AcceptApplyFailed, "Accept apply failed.");

        /// <summary>
        /// 错误结果：申请已经存在。
        /// </summary>
        public static ErrorResult ApplyExist { get; } = new ErrorResult((int)CCRCode.ApplyExist, "The apply has already exist.");

        /// <summary>
        /// 错误结果：好友申请已经被处理。
        /// </summary>
        public static ErrorResult FriendApplyByOtherExist { get; } = new ErrorResult((int)CCRCode.FriendApplyByOtherExist, "The friend apply has already exist, ");

        /// <summary>
        /// 错误结果：删除好友失败。
        /// </summary>
        public static ErrorResult DeleteFriendFailed { get; } = new ErrorResult((int)CCRCode.DeleteFriendFailed, "Delete friend failed.");

        /// <summary>
        /// 错误结果：创建群失败。
        /// </summary>
        public static ErrorResult CreateGroupFailed { get; } = new ErrorResult((int)CCRCode.CreateGroupFailed, "Create group failed.");

        /// <summary>
        /// 错误结果：修改群名失败。
        /// </summary>
        public static ErrorResult ChangeGroupNameFailed { get; } = new ErrorResult((int)CCRCode.ChangeGroupNameFailed, "Change group name failed.");

        /// <summary>
        /// 错误结果：加入群失败。
        /// </summary>
        public static ErrorResult JoinToGroupFailed { get; } = new ErrorResult((int)CCRCode.JoinToGroupFailed, "Join group failed.");

        /// <summary>
        /// 错误结果：退出群失败。
        /// </summary>
        public static ErrorResult LeaveFromGroupFailed { get; } = new ErrorResult((int)CCRCode.LeaveFromGroupFailed, "Leave group failed.");

        /// <summary>
        /// 错误结果：获取用户详细信息失败。
        /// </summary>
        public static ErrorResult GetUserAddressDetailFailed { get; } = new ErrorResult((int)CCRCode.GetUserAddressDetailFailed, "Get user address detail failed.");

        /// <summary>
        /// 错误结果：获取群详细信息失败。
        /// </summary>
        public static ErrorResult GetGroupAddressDetailFailed { get; } = new ErrorResult((int)CCRCode.GetGroupAddressDetailFailed, "Get group address detail failed.");

        /// <summary>
        /// 错误结果：解散群失败。
        /// </summary>
        public static ErrorResult DismissGroupFailed { get; } = new ErrorResult((int)CCRCode.DismissGroupFailed, "Dismiss group failed.");

        /// <summary>
        /// 错误结果：查找用户基本信息列表失败。
        /// </summary>
        public static ErrorResult FindUserAddressesFailed { get; } = new ErrorResult((int)CCRCode.FindUserAddressesFailed, "Find user addresses failed.");

        /// <summary>
        /// 错误结果：查找群基本信息列表失败。
        /// </summary>
        public static ErrorResult FindGroupAddressesFailed { get; } = new ErrorResult((int)CCRCode.FindGroupAddressesFailed, "Find group addresses failed.");

        /// <summary>
        /// 错误结果：获取系统消息失败。
        /// </summary>
        public static ErrorResult GetSystemMessagesFailed { get; } = new ErrorResult((int)CCRCode.GetSystemMessagesFailed, "Get system messages failed.");

        /// <summary>
        /// 错误结果：获取系统消息回执失败。
        /// </summary>
        public static ErrorResult GetSystemMessagesReplyFailed { get; } = new ErrorResult((int)CCRCode.GetSystemMessagesReplyFailed, "Get system messages reply failed.");

        /// <summary>
        /// 错误结果：修改账户密码失败。
        /// </summary>
        public static ErrorResult ChangeAccountPasswordFailed { get; } = new ErrorResult((int)CCRCode.ChangeAccountPasswordFailed, "Change account password failed.");

        /// <summary>
        /// 错误结果：修改头像失败。
        /// </summary>
        public static ErrorResult ChangeHeadImageFailed { get; } = new ErrorResult((int)CCRCode.ChangeHeadImageFailed, "Change user head image failed.");

        /// <summary>
        /// 错误结果：find user's extention info failed。
        /// </summary>
        public static ErrorResult FindUserExtentionInfoesFail { get; } = new ErrorResult((int)CCRCode.FindUserExtentionInfoesFail, "Find User ExtentionInfoes Fail.");

        /// <summary>
        /// 错误结果：修改群成员列表失败。
        /// </summary>
        public static ErrorResult ChangeGroupMembersFailed { get; } = new ErrorResult((int)CCRCode.ChangeGroupMembersFailed, "Change group members failed.");

        /// <summary>
        /// 错误结果：验证聊天表失败。
        /// </summary>
        public static ErrorResult ValidationChatTables { get; } = new ErrorResult((int)CCRCode.ValidationChatTables, "Validation chat tables failed.");

        /// <summary>
        /// 错误结果：群不存在。
        /// </summary>
        public static ErrorResult GroupNotExist { get; } = new ErrorResult((int)CCRCode.GroupNotExist, "Group not exist.");

        /// <summary>
        /// 错误结果：创建注册信息失败。
        /// </summary>
        public static ErrorResult CreateRegistInfoFail { get; } = new ErrorResult((int)CCRCode.CreateRegistInfoFail, "create regist info failed.");

        /// <summary>
        /// 错误结果：通过手机号码查询账号失败。
        /// </summary>
        public static ErrorResult GetAccountsByPhonesFailed { get; } = new ErrorResult((int)CCRCode.GetAccountsByPhonesFailed, "get accounts by phones failed.");

        /// <summary>
        /// 错误结果：rd用户登录失败。
        /// </summary>
        public static ErrorResult RdUserLoginFailed { get; } = new ErrorResult((int)CCRCode.RdUserLoginFailed, "Rd user failed to login.");

        /// <summary>
        /// 错误结果：增加检查记录失败
        /// </summary>
        public static ErrorResult AddTerminalRecordFail { get; } = new ErrorResult((int)CCRCode.AddTerminalRecordFail, "create terminal record failed.");

        /// <summary>
        /// 错误结果：增加检查数据失败
        /// </summary>
        public static ErrorResult AddTerminalDataFail { get; } = new ErrorResult((int)CCRCode.AddTerminalDataFail, "create terminal data failed.");

        /// <summary>
        /// 错误结果：获取用户信息失败
        /// </summary>
        public static ErrorResult FindUserFail { get; } = new ErrorResult((int)CCRCode.FindUserFail, "get user info failed.");

        /// <summary>
        /// 错误结果：获取终端检查读记录失败
        /// </summary>
        public static ErrorResult GetTerminalRecordsFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalRecordsFail, "get terminal records failed.");

        /// <summary>
        /// 错误结果：获取终端数据失败
        /// </summary>
        public static ErrorResult GetTerminalDatasFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalDatasFail, "get terminal datas failed.");

        /// <summary>
        /// 错误结果：领取终端记录失败
        /// </summary>
        public static ErrorResult ObtainTerminalRecordFailed { get; } = new ErrorResult((int)CCRCode.ObtainTerminalRecordFail, "obtain terminal record failed.");

        /// <summary>
        /// 错误结果：完成终端记录失败
        /// </summary>
        public static ErrorResult FinishTerminalRecordFailed { get; } = new ErrorResult((int)CCRCode.FinishTerminalRecordFail, "finish terminal record failed.");

        /// <summary>
        /// 错误结果：删除检测记录失败
        /// </summary>
        public static ErrorResult DeleteFinishedTerminalRecordFailed { get; } = new ErrorResult((int)CCRCode.DeleteFinishedTerminalRecordFail, "delete terminal record failed.");

        /// <summary>
        /// 错误结果：获取待办的终端检查记录失败
        /// </summary>
        public static ErrorResult CheckTodoTerminalRecordFailed { get; } = new ErrorResult((int)CCRCode.CheckTodoTerminalRecordFail, "check todo terminal record failed.");

        /// <summary>
        /// 错误结果：获取终端数据预览图失败
        /// </summary>
        public static ErrorResult GetTerminalDatasPreviewImagesFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalDatasPreviewImagesFail, "get terminaldatas preview images failed.");

        /// <summary>
        /// 错误结果：获取终端检查记录数据评论失败
        /// </summary>
        public static ErrorResult GetTerminalRecordDataCommentsFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalRecordDataCommentsFail, "get terminal record data comments failed.");

        /// <summary>
        /// 错误结果：增加终端检查记录数据评论失败
        /// </summary>
        public static ErrorResult AddTerminalRecordDataCommentFailed { get; } = new ErrorResult((int)CCRCode.AddTerminalRecordDataCommentFail, "add terminal record data comment failed.");

        /// <summary>
        /// 错误结果：删除终端检查记录数据评论失败
        /// </summary>
        public static ErrorResult DeleteTerminalRecordDataCommentFailed { get; } = new ErrorResult((int)CCRCode.DeleteTerminalRecordDataCommentFail, "delete terminal record data comment failed.");

        /// <summary>
        /// 错误结果：更新终端检查记录数据评论失败
        /// </summary>
        public static ErrorResult UpdateTerminalRecordDataCommentFailed { get; } = new ErrorResult((int)CCRCode.UpdateTerminalRecordDataCommentFail, "update terminal record data comment failed.");

        /// <summary>
        /// 错误结果：获取工单失败
        /// </summary>
        public static ErrorResult GetWorkOrdersFailed { get; } = new ErrorResult((int)CCRCode.GetWorkOrdersFail, "get workorders failed.");

        /// <summary>
        /// 错误结果：超出工单分配总数限制
        /// </summary>
        public static ErrorResult OutOfWorkOrderNumber { get; } = new ErrorResult((int)CCRCode.OutOfWorkOrderNumber, "out of workorder number.");

        /// <summary>
        /// 错误结果：获取检测结果失败
        /// </summary>
        public static ErrorResult GetDiagnosisResultsFailed { get; } = new ErrorResult((int)CCRCode.GetDiagnosisResultsFailed, "get diagnosis results failed.");

        /// <summary>
        ///错误结果：获取具有指定标记的检测结果的所有检测数据失败
        /// </summary>
        public static ErrorResult GetDatasHaveCommentFailed { get; } = new ErrorResult((int)CCRCode.GetDatasHaveCommentFailed, "get datas have comment failed.");

        /// <summary>
        ///错误结果：获取有上一条同类型检测结果的检测数据失败
        /// </summary>
        public static ErrorResult GetTerminalDataFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalDataFailed, "get data by terminal record id failed.");

        /// <summary>
        ///错误结果：获取检测结果失败
        /// </summary>
        public static ErrorResult GetDiagnosisResultFailed { get; } = new ErrorResult((int)CCRCode.GetDiagnosisResultFailed, "get diagnosis result by id failed.");

        /// <summary>
        ///错误结果：获取报告文件失败
        /// </summary>
        public static ErrorResult GetReportFileFailed { get; } = new ErrorResult((int)CCRCode.GetReportFileFailed, "get report file failed.");

        /// <summary>
        ///错误结果：获取组织内正在参与工单的用户信息失败
        /// </summary>
        public static ErrorResult GetUsersByOrganizationFailed { get; } = new ErrorResult((int)CCRCode.GetUsersByOrganizationFailed, "get users(for WorkOrder) by organization failed.");

        /// <summary>
        /// The code comes from the AddReportImageFailed position in CCRCode, not from where this
        /// property sits in the class. Moving or regrouping these properties does not change any
        /// numeric result. This get-only static is built once when the type initialises, and every
        /// caller shares the same instance.
        /// </summary>
        public static ErrorResult AddReportImageFailed { get; } = new ErrorResult((int)CCRCode.AddReportImageFailed, "add report image failed.");

        /// <summary>
        /// Like the other report results, this takes its number from CCRCode.AddReportFailed. That
        /// number is one above AddReportImageFailed because the two members sit next to each other
        /// in the enum. Renaming the property is harmless, but moving the enum member is not.
        /// </summary>
        public static ErrorResult AddReportFailed { get; } = new ErrorResult((int)CCRCode.AddReportFailed, "add report failed.");

        /// <summary>
        /// The number comes from CCRCode.UpdateReportFailed. The message text is separate from the
        /// code. Editing the string changes only what is shown, not which error a caller matches on
        /// when it compares codes.
        /// </summary>
        public static ErrorResult UpdateReportFailed { get; } = new ErrorResult((int)CCRCode.UpdateReportFailed, "update report faild.");

        /// <summary>
        /// The number comes from CCRCode.GetReportFailed, the single-report lookup. It is a
        /// separate member and code from GetReportsFailed below, so a caller can tell a failed
        /// single fetch from a failed list fetch.
        /// </summary>
        public static ErrorResult GetReportFailed { get; } = new ErrorResult((int)CCRCode.GetReportFailed, "get report faild.");

        /// <summary>
        /// The number comes from CCRCode.GetReportsFailed, the list lookup. It is the last of the
        /// five report members in the enum. The SAAS work order members that follow it keep their
        /// codes only while this block stays the same length.
        /// </summary>
        public static ErrorResult GetReportsFailed { get; } = new ErrorResult((int)CCRCode.GetReportsFailed, "get reports faild.");

        /// <summary>
        /// 错误结果：获取预约配置项失败
        /// </summary>
        public static ErrorResult GetWorkOrderAppoTimesFailed { get; } = new ErrorResult((int)CCRCode.GetWorkOrderAppoTimesFailed, "get workorder appoint times failed.");

        /// <summary>
        /// 错误结果：load org extented info failed.
        /// </summary>
        public static ErrorResult LoadOrganizationExtendedInfoFailed { get; } = new ErrorResult((int)CCRCode.LoadOrganizationExtendedInfoFailed, "load org extented info failed.");

        /// <summary>
        /// 错误结果：update workorder failed.
        /// </summary>
        public static ErrorResult UpdateWorkOrderFailed { get; } = new ErrorResult((int)CCRCode.UpdateWorkOrderFailed, "update workorder failed.");
        /// <summary>
        /// 错误结果：workorder is not in ready state.
        /// </summary>
        public static ErrorResult WorkOrderIsNotInReadyState { get; } = new ErrorResult((int)CCRCode.WorkOrderIsNotInReadyState, "workorder is not in ready state.");

        /// <summary>
        /// 错误结果：应用终端已经被删除
        /// </summary>
        public static ErrorResult TerminalAlreadyDeleted { get; } = new ErrorResult((int)CCRCode.TerminalAlreadyDeleted, "terminal is already deleted.");

        /// <summary>
        /// 错误结果：获取检测结果失败
        /// </summary>
        public static ErrorResult GetDiagnosisResultsByWorkOrderIdFailed { get; } = new ErrorResult((int)CCRCode.GetDiagnosisResultsByWorkOrderIdFailed, "get diagnosis results by workorderId failed.");

        /// <summary>
        /// 错误结果：获取终端所在的套餐包含的检查项失败
        /// </summary>
        public static ErrorResult GetDiagnosisPackagesWithTerminalIdFailed { get; } = new ErrorResult((int)CCRCode.GetDiagnosisPackagesWithTerminalIdFailed, "get diagnosis package with terminal Id failed.");

        /// <summary>
        /// 错误结果：获取指定用户下所有权限下的终端信息失败
        /// </summary>
        public static ErrorResult GetTerminalsBySaleUserIdFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalsBySaleUserIdFailed, "get terminals by service user id failed.");

        /// <summary>
        /// 错误结果：创建补丁失败
        /// </summary>
        public static ErrorResult CreatePatchFailed { get; } = new ErrorResult((int)CCRCode.CreatePatchFailed, "Create patch failed.");

        /// <summary>
        /// 错误结果：删除补丁失败
        /// </summary>
        public static ErrorResult DeletePatchFailed { get; } = new ErrorResult((int)CCRCode.DeletePatchFailed, "Delete patch failed.");

        /// <summary>
        /// 错误结果：检查补丁名失败
        /// </summary>
        public static ErrorResult CheckPatchNameFailed { get; } = new ErrorResult((int)CCRCode.CheckPatchNameFailed, "Check patch name failed.");

        /// <summary>
        /// 错误结果：获取补丁失败
        /// </summary>
        public static ErrorResult GetPatchesFailed { get; } = new ErrorResult((int)CCRCode.GetPatchesFailed, "Get patches failed.");

        /// <summary>
        /// 错误结果：发送命令失败
        /// </summary>
        public static ErrorResult SendCommandFailed { get; } = new ErrorResult((int)CCRCode.SendCommandFailed, "Upload logs failed.");

        /// <summary>
        /// 错误结果：完成遥控失败
        /// </summary>
        public static ErrorResult RemoteControlCompleteFailed { get; } = new ErrorResult((int)CCRCode.RemoteControlCompleteFailed, "Remote Control Completed failed.");

        /// <summary>
        /// 错误结果：获取会话用户失败
        /// </summary>
        public static ErrorResult GetUserByRequestFailed { get; } = new ErrorResult((int)CCRCode.GetUserByRequestFailed, "Get user from request failed.");

        /// <summary>
        /// 错误结果：找不到服务商
        /// </summary>
        public static ErrorResult NoTerminalsProvider { get; } = new ErrorResult((int)CCRCode.NoTerminalsProvider, "No terminals provider.");

        /// <summary>
        /// 错误结果：有未完成的、不是就绪状态的终端
        /// </summary>
        public static ErrorResult HaveNotReadyTerminal { get; } = new ErrorResult((int)CCRCode.HaveNotReadyTerminal, "Have executing or offline terminal.");

        /// <summary>
        /// 错误结果：获取售后人员信息失败
        /// </summary>
        public static ErrorResult GetAfterSaleUserInfoFailed { get; } = new ErrorResult((int)CCRCode.GetAfterSaleUserInfoFailed, "Get aftersales user information Failed.");

        /// <summary>
        /// 错误结果：检查已完成的终端记录是否存在失败
        /// </summary>
        public static ErrorResult CheckFinishedTerminalRecordFailed { get; } = new ErrorResult((int)CCRCode.CheckFinishedTerminalRecordFailed, "check finished terminal record failed.");

        /// <summary>
        /// 错误结果：创建海报报告历史记录失败
        /// </summary>
        public static ErrorResult CreatePosterReportHistoryFailed { get; } = new ErrorResult((int)CCRCode.CreatePosterReportHistoryFailed, "Create Poster Report History Failed.");

        /// <summary>
        /// 错误结果：获取文件失败、不支持大文件
        /// </summary>
        public static ErrorResult NotSupportBigFile { get; } = new ErrorResult((int)CCRCode.NotSupportBigFile, "Get files failed, not support big file");

        /// <summary>
        /// 错误结果：完成检查数据失败
        /// </summary>
        public static ErrorResult TerminalRecordFinishedFail { get; } = new ErrorResult((int)CCRCode.TerminalRecordFinishedFail, "TerminalRecord Finished Fail.");

        /// <summary>
        /// 错误结果：保存云端文件信息失败
        /// </summary>
        public static ErrorResult SaveStorageFileInfoFailed { get; } = new ErrorResult((int)CCRCode.SaveStorageFileInfoFailed, "Save storage file failed.");

        /// <summary>
        /// 错误结果：获取检查记录数据失败。
        /// </summary>
        public static ErrorResult GetTerminalRecordFailed { get; } = new ErrorResult((int)CCRCode.GetTerminalRecordFailed, "Get terminal record failed.");

        /// <summary>
        /// 错误结果：终端密码错误
        /// </summary>
        public static ErrorResult TerminalPassordWrong { get; } = new ErrorResult((int)CCRCode.TerminalPassordWrong, "Terminal password is wrong");

        /// <summary>
        /// 错误结果：添加终端失败
        /// </summary>
        public static ErrorResult CanNotAddTerminal { get; } = new ErrorResult((int)CCRCode.CanNotAddTerminal, "Add terminal failed!");

        /// <summary>
        /// 错误结果：分配终端Provider失败
        /// </summary>
        public static ErrorResult AssignUserTerminalFail { get; } = new ErrorResult((int)CCRCode.AssignUserTerminalFail, "Assign user terminal failed");

        /// <summary>
        /// 错误结果：删除终端Provider失败
        /// </summary>
        public static ErrorResult CanNotDeleteUserTerminal { get; } = new ErrorResult((int)CCRCode.CanNotDeleteUserTerminal, "Delete user terminal failed");

        /// <summary>
        /// 错误结果：终端已经属于其他人
        /// </summary>
        public static ErrorResult TerminalExist { get; } = new ErrorResult((int)CCRCode.TerminalExist, "Terminal aready add by other user");

        /// <summary>
        /// 错误结果：注册终端数量超出最大值
        /// </summary>
        public static ErrorResult ExccedMaxRegisterTerminalNumber { get; } = new ErrorResult((int)CCRCode.ExccedMaxRegisterTerminalNumber, " Register terminal aready excced max count ");

        /// <summary>
        /// 错误结果：找不到终端
        /// </summary>
        public static ErrorResult FindTerminalFail { get; } = new ErrorResult((int)CCRCode.FindTerminalFail, "Can not find terminal.");

        /// <summary>
        /// 错误结果：终端名字已存在
        /// </summary>
        public static ErrorResult TermianlNameExist { get; } = new ErrorResult((int)CCRCode.TermianlNameExist, "Termianl name aready exist,please change a new one");

        /// <summary>
        /// 获取课程列表失败
        /// </summary>
        public static ErrorResult GetCoursesFailed { get; } = new ErrorResult((int)CCRCode.GetCoursesFailed, "Get Courses Failed");

        /// <summary>
        /// 直播课程已经开始，不能再更改
        /// </summary>
        public static ErrorResult CourseAlreadyStarted { get; } = new ErrorResult((int)CCRCode.CourseAlreadyStarted, "Course Has Been started");

        /// <summary>
        /// 课程名称已经存在。
        /// </summary>
        public static ErrorResult DuplicatedName { get; } = new ErrorResult((int)CCRCode.DuplicatedName, "Course Already Exist");

        /// <summary>
        /// 错误结果：获取组织信息失败。
        /// </summary>
        public static ErrorResult FindOrganizationInfosFail { get; } = new ErrorResult((int)CCRCode.FindOrganizationInfosFail, "Find Organization infos Fail");

        /// <summary>
        /// 开始直播课程失败。
        /// </summary>
        public static ErrorResult StartCourseFail { get; } = new ErrorResult((int)CCRCode.StartCourseFail, "Start Course Fail");

        /// <summary>
        /// 结束直播课程失败。
        /// </summary>
        public static ErrorResult FinishCourseFail { get; } = new ErrorResult((int)CCRCode.FinishCourseFail, "Finish Course Fail");

        /// <summary>
        /// 设置助理失败。
        /// </summary>
        public static ErrorResult SetAssistantFail { get; } = new ErrorResult((int)CCRCode.SetAssistantFail, "Set Assistant Fail");

        /// <summary>
        /// 设置发言状态失败。
        /// </summary>
        public static ErrorResult SetSpeakingStateFail { get; } = new ErrorResult((int)CCRCode.SetSpeakingStateFail, "Set Speaking State Fail");

        /// <summary>
        /// 当前直播不在发言状态。
        /// </summary>
        public static ErrorResult NoSpeaking { get; } = new ErrorResult((int)CCRCode.NoSpeaking, "No Speaking");

        /// <summary>
        /// 上传啊直播主题图片失败。
        /// </summary>
        public static ErrorResult UpdateCoverFail { get; } = new ErrorResult((int)CCRCode.UpdateCoverFail, "Update Terminal Cover Fail");

        /// <summary>
        /// 获取已经加入和管理的直播通道失败。
        /// </summary>
        public static ErrorResult FindCourseChannelsFail { get; } = new ErrorResult((int)CCRCode.FindCourseChannelsFail, "Find Course Channels Fail");

        /// <summary>
        /// 改变申请状态失败。
        /// </summary>
        public static ErrorResult ChangeCourseApplyStateFail { get; } = new ErrorResult((int)CCRCode.ChangeCourseApplyStateFail, "Change Course Apply State Fail");

        /// <summary>
        /// 删除已申请状态的课程失败。
        /// </summary>
        public static ErrorResult DeleteAppliedCoursesFail { get; } = new ErrorResult((int)CCRCode.DeleteAppliedCoursesFail, "Delete Applied Courses Fail");

        /// <summary>
        /// 更改课程信息失败。
        /// </summary>
        public static ErrorResult ChangeCourseInfoFail { get; } = new ErrorResult((int)CCRCode.ChangeCourseInfoFail, "Change Course Info Fail");

        /// <summary>
        /// 改变当前课程的运行状态失败。
        /// </summary>
        public static ErrorResult ChangeCourseStateFail { get; } = new ErrorResult((int)CCRCode.ChangeCourseStateFail, "Change Course State Fail");

        /// <summary>
        /// 取消已经报名的课程失败。
        /// </summary>
        public static ErrorResult CancelSignedUpCourseFail { get; } = new ErrorResult((int)CCRCode.CancelSignedUpCourseFail, "Cancel Signed Up Course Fail");

        /// <summary>
        /// 报名直播课程失败。
        /// </summary>
        public static ErrorResult SignUpCourseFail { get; } = new ErrorResult((int)CCRCode.SignUpCourseFail, "SignUp Course Fail");

        /// <summary>
        /// 申请直播课程失败。
        /// </summary>
        public static ErrorResult ApplyCourseFail { get; } = new ErrorResult((int)CCRCode.ApplyCourseFail, "Apply Course Fail");

        /// <summary>
        /// 获取所给频道的对应课程的成员列表失败。
        /// </summary>
        public static ErrorResult FindCourseMembersFail { get; } = new ErrorResult((int)CCRCode.FindCourseMembersFail, "Find Course Members Fail");

        /// <summary>
        /// 已经报名的课程的报名截止时间已经过期。
        /// </summary>
        public static ErrorResult CourseSignedUpDeadlineHasBeenUp { get; } = new ErrorResult((int)CCRCode.CourseSignedUpDeadlineHasBeenUp, "Course SignedUp Deadline Has Been Up");

        /// <summary>
        /// In CCRCode, GetFileFromStorageServerFailed comes before CompressFileFailed, which comes
        /// before ChangeTerminalFail. These three properties are declared in a different order,
        /// which has no effect because each result reads its number from its own enum member. This
        /// is the result for a failed fetch by file token from the storage server. It is a separate
        /// code from StorageFileTokenNotExists and StorageFileNotExists near the top of the enum.
        /// </summary>
        public static ErrorResult GetFileFromStorageServerFailed { get; } = new ErrorResult((int)CCRCode.GetFileFromStorageServerFailed, "Get file from storage server by filetoken failed");

        /// <summary>
        /// The number is taken from CCRCode.ChangeTerminalFail. That member sits after
        /// CompressFileFailed in the enum, even though this property is declared before it. The
        /// shared instance is created once at type initialisation and never replaced, because the
        /// property has no setter.
        /// </summary>
        public static ErrorResult ChangeTerminalFail { get; } = new ErrorResult((int)CCRCode.ChangeTerminalFail, "Change Terminal Fail");

        /// <summary>
        /// The number is taken from CCRCode.CompressFileFailed. That member sits between
        /// GetFileFromStorageServerFailed and ChangeTerminalFail in the enum, so its code is one
        /// above the former and one below the latter.
        /// </summary>
        public static ErrorResult CompressFileFailed { get; } = new ErrorResult((int)CCRCode.CompressFileFailed, "Compress image file failed");

        /// <summary>
        /// 开始时间还没到。
        /// </summary>
        public static ErrorResult StartTimeNotArrived { get; } = new ErrorResult((int)CCRCode.StartTimeNotArrived, "The start time has not arrived yet.");

        /// <summary>
        /// 课程未通过申请
        /// </summary>
        public static ErrorResult CourseApplyNotPassed { get; } = new ErrorResult((int)CCRCode.CourseApplyNotPassed, "Course Apply Not Passed.");

        /// <summary>
        /// 课程未开始
        /// </summary>
        public static ErrorResult CourseNotStart { get; } = new ErrorResult((int)CCRCode.CourseNotStart, "Course Not start yet.");

        /// <summary>
        /// 课程已经结束
        /// </summary>
        public static ErrorResult CourseHasEnded { get; } = new ErrorResult((int)CCRCode.CourseHasEnded, "Course Has Ended.");

        /// <summary>
        /// 进入课程失败
        /// </summary>
        public static ErrorResult EnterClassFail { get; } = new ErrorResult((int)CCRCode.EnterClassFail, "Enter Class Fail.");

        /// <summary>
        /// 课程已经被申请
        /// </summary>
        public static ErrorResult CourseHasApprovedOrInApproval { get; set; } = new ErrorResult((int)CCRCode.CourseHasApprovedOrInApproval, "Course Has Approved Or In Approval.");

        /// <summary>
        /// 增加显示的频道失败
        /// </summary>
        public static ErrorResult AddDisplayChannelFail { get; private set; } = new ErrorResult((int)CCRCode.AddDisplayChannelFail, "Add display channel failed.");

        /// <summary>
        /// 课程已过期
        /// </summary>
        public static ErrorResult CourseOverdue { get; } = new ErrorResult((int)CCRCode.CourseOverdue, "Course Overdue.");

        /// <summary>
        /// 上传视频失败
        /// </summary>
        public static ErrorResult UploadVideoFail { get; } = new ErrorResult((int)CCRCode.UploadVideoFail, "Upload video has failed");

        /// <summary>
        /// 获取视频失败
        /// </summary>
        public static ErrorResult FindVideosByUserIdFail { get; } = new ErrorResult((int)CCRCode.FindVideosByUserIdFail, "Find videos by user id has Failed");

        /// <summary>
        /// 修改活跃状态失败
        /// </summary>
        public static ErrorResult ChangeLiveActiveFail { get; set; } = new ErrorResult((int)CCRCode.ChangeLiveActiveFail, "Change Live Active Fail Failed");

        /// <summary>
        /// 开始课程提前失败
        /// </summary>
        public static ErrorResult StartCourseInAdvanceFail { get; set; } = new ErrorResult((int)CCRCode.StartCourseInAdvanceFail, "Start Course In Advance Failed");

        /// <summary>
        /// 更新补丁信息失败
        /// </summary>
        public static ErrorResult UpdatePatchInfoFail { get; } = new ErrorResult((int)CCRCode.UpdatePatchInfoFail, "Update patch info failed");

        /// <summary>
        /// 错误结果：删除终端检查记录失败
        /// </summary>
        public static ErrorResult DeleteTerminalRecordFailed { get; set; } = new ErrorResult((int)CCRCode.DeleteTerminalRecordFailed, "Delete terminal record error");

        /// <summary>
        /// 错误结果：更改启动直播值失败
        /// </summary>
        public static ErrorResult ChangeTerminalSupportLiveFail { get; } = new ErrorResult((int)CCRCode.ChangeTerminalSupportLiveFail, "Change terminal support live failed");

        /// <summary>
        /// 错误结果：其他人正在发言，占线中
        /// </summary>
        public static ErrorResult IsBusy { get; } = new ErrorResult((int)CCRCode.IsBusy, "other talking is Busy");

        /// <summary>
        /// 错误结果：发言状态已经被绑定到当前设备了
        /// </summary>
        public static ErrorResult AlreadyStarted { get; } = new ErrorResult((int)CCRCode.AlreadyStarted, "Live Talking already Started");

        /// <summary>
        /// 错误结果：终端被占用，申请失败
        /// </summary>
        public static ErrorResult TerminalBusy { get; } = new ErrorResult((int)CCRCode.TerminalBusy, "Terminal is being used by others");

        /// <summary>
        /// 错误结果：终端信息已经被修改
        /// </summary>
        public static ErrorResult TerminalInfoChanged { get; } = new ErrorResult((int)CCRCode.TerminalInfoChanged, "The terminal information has been modified by other users");

        /// <summary>
        /// 错误结果：保存log到服务端失败
        /// </summary>
        public static ErrorResult WriteLogFail { get; } = new ErrorResult((int)CCRCode.WriteLogFail, "Save log to server was failed");

        /// <summary>
        /// 错误结果：添加脚本失败
        /// </summary>
        public static ErrorResult AddScriptFail { get; } = new ErrorResult((int)CCRCode.AddScriptFail, "Add script fail");

        /// <summary>
        /// 错误结果：查询所有脚本失败
        /// </summary>
        public static ErrorResult GetAllScriptFail { get; } = new ErrorResult((int)CCRCode.GetAllScriptFail, "Get all script info fail");

        /// <summary>
        /// 错误结果：更新脚本失败
        /// </summary>
        public static ErrorResult UpdateScriptFail { get; } = new ErrorResult((int)CCRCode.UpdateScriptFail, "Update Script info fail");

        /// <summary>
        /// 错误结果：删除脚本失败
        /// </summary>
        public static ErrorResult DeleteScriptFail { get; } = new ErrorResult((int)CCRCode.DeleteScriptFail, "Delete script fail");

        /// <summary>
        /// 错误结果：运行脚本失败
        /// </summary>
        public static ErrorResult RunScriptFail { get; } = new ErrorResult((int)CCRCode.RunScriptFail, "Run script fail");

        /// <summary>
        /// 错误结果：找不到脚本
        /// </summary>
        public static ErrorResult FindScriptFail { get; } = new ErrorResult((int)CCRCode.FindScriptFail, "Find script fail");

        /// <summary>
        /// 错误结果：无参数错误
        /// </summary>
        public static ErrorResult ParamsFault { get; } = new ErrorResult((int)CCRCode.ParamsFault, "Params fault");

        /// <summary>
        /// 错误结果：云端获取统计信息失败
        /// </summary>
        public static ErrorResult StatisticsFail { get; } = new ErrorResult((int)CCRCode.StatisticsFail, "Request statistics api fail");

        /// <summary>
        /// 错误结果：统计信息api接口不存在
        /// </summary>
        public static ErrorResult StatisticsApiNotExist { get; } = new ErrorResult((int)CCRCode.StatisticsApiNotExist, "Statistics api doesn't exist");

        /// <summary>
        /// 错误结果：添加颈动脉3D模型失败
        /// </summary>
        public static ErrorResult AddCarotid3DModelFail { get; } = new ErrorResult((int)CCRCode.AddCarotid3DModelFail, "Add Carotid3DModel Failed");

        /// <summary>
        /// 错误结果：获取颈动脉3D模型失败
        /// </summary>
        public static ErrorResult GetCarotid3DModelFail { get; } = new ErrorResult((int)CCRCode.GetCarotid3DModelFail, "Get Carotid3DModel Failed");

        /// <summary>
        /// 错误结果：分发记录已存在
        /// </summary>
        public static ErrorResult DistributionRecordExist { get; } = new ErrorResult((int)CCRCode.DistributionRecordExist, "DistributionRecord already existed");

        /// <summary>
        /// 错误结果：提交不在有效时间内
        /// </summary>
        public static ErrorResult SubmitNotWithinValidTime { get; } = new ErrorResult((int)CCRCode.SubmitNotWithinValidTime, "Submit not within valid time");

        /// <summary>
        /// 错误结果：视频分享已过期
        /// </summary>
        public static ErrorResult ShareTerminalVideoExpired { get; set; } = new ErrorResult((int)CCRCode.ShareTerminalVideoExpired, "Share Terminal Video Has Expired");

        /// <summary>
        /// 错误结果：获取视频类别失败
        /// </summary>
        public static ErrorResult FindVideoCategoriesFail { get; set; } = new ErrorResult((int)CCRCode.FindVideoCategoriesFail, "Find Video Categories Fail");

        /// <summary>
        /// 错误结果：账户不存在
        /// </summary>
        public static ErrorResult WrongAccount { get; } = new ErrorResult((int)CCRCode.WrongAccount, "Can not find this account");

        /// <summary>
        /// 错误结果：账号角色类型错误
        /// </summary>
        public static ErrorResult WrongRoleType { get; set; } = new ErrorResult((int)CCRCode.WrongRoleType, "The account role type is incorrectly");

        /// <summary>
        /// 错误结果：权限不足
        /// </summary>
        public static ErrorResult InsufficientAuthority { get; set; } = new ErrorResult((int)CCRCode.InsufficientAuthority, "Insufficient Authority");

        /// <summary>
        /// 错误结果：服务异常
        /// </summary>
        public static ErrorResult ServiceException { get; set; } = new ErrorResult((int)CCRCode.ServiceException, "Service Exception");

        /// <summary>
        /// 错误结果：调用方离线
        /// </summary>
        public static ErrorResult Offline { get; set; } = new ErrorResult((int)CCRCode.Offline, "Client Offline");

        /// <summary>
        /// 完成了就诊数据失败
        /// </summary>
        public static ErrorResult FinishConsultationRecordFailed { get; } = new ErrorResult((int)CCRCode.FinishConsultationRecordFailed, "finish consultation record failed.");

        /// <summary>
        /// CCR 更新APP失败
        /// </summary>
        public static ErrorResult UpdateTerminalVersionFailed { get; } = new ErrorResult((int)CCRCode.UpdateTerminalVersionFailed, "Update terminal version failed.");

        /// <summary>
        /// 获取打印驱动失败
        /// </summary>
        public static ErrorResult GetPrinterDrivesFailed { get; } = new ErrorResult((int)CCRCode.GetPrinterDrivesFailed, "Get printer drives failed.");

        /// <summary>
        /// 创建打印名称失败
        /// </summary>
        public static ErrorResult CreatePrinterDriveFailed { get; } = new ErrorResult((int)CCRCode.CreatePrinterDriveFailed, "Create printer drive failed.");

        /// <summary>
        /// 检查名称失败
        /// </summary>
        public static ErrorResult CheckPrinterDriveNameFailed { get; } = new ErrorResult((int)CCRCode.CheckPrinterDriveNameFailed, "Check printer drive name failed.");

        /// <summary>
        /// 编辑器离线
        /// </summary>
        public static ErrorResult ReportEditorOffLine { get; } = new ErrorResult((int)CCRCode.ReportEditorOffLine, "ReportEditor OffLine.");

        /// <summary>
        /// 推送图片失败
        /// </summary>
        public static ErrorResult PushImageFail { get; } = new ErrorResult((int)CCRCode.PushImageFail, "Push Image Fail.");

        /// <summary>
        /// 更新失败
        /// </summary>
        public static ErrorResult UpdateFail { get; } = new ErrorResult((int)CCRCode.UpdateFail, "Update Fail.");
        /// <summary>
        /// 获取Ai检查报告数据
        /// </summary>
        public static ErrorResult GetAIDiagnosisDataFail { get; } = new ErrorResult((int)CCRCode.GetAIDiagnosisDataFail, "Get AIDiagnosis Data Fail.");
        /// <summary>
        /// The course does not take applications to its meeting (the newer client checks for it).
        /// </summary>
        public static ErrorResult NoSupportApplyCourseMeeting { get; } = new ErrorResult((int)CCRCode.NoSupportApplyCourseMeeting, "No support apply course meeting.");
    }
}
