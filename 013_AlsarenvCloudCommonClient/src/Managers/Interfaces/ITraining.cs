using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Protocol.Messages.Live;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Feature contract for training courses: applying, teaching and live sessions, valuable
    /// videos, orders, staff, notices and meetings. The events listed first deliver pushed server
    /// messages.
    /// </summary>
    public interface ITraining : IFeature
    {
        /// <summary>
        /// 课程状态改变
        /// </summary>
        event EventHandler<CourseStateChangedArgs> CourseStateChanged;

        /// <summary>
        /// 全员发言状态改变
        /// </summary>
        event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;

        /// <summary>
        /// 老师已离开
        /// </summary>
        event EventHandler<string> TeacherHasLeft;

        /// <summary>
        /// 课程终端通道状态更改
        /// </summary>
        event EventHandler<CourseChannelChangedArgs> CourseTerminalChanged;

        /// <summary>
        /// 收到已报名课程状态改变消息
        /// </summary>
        event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        /// <summary>
        /// Raised when payment for an order succeeds. RefreshPayResult returns the same argument
        /// type when it is polled instead.
        /// </summary>
        event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;

        /// <summary>
        /// 收到课程公告改变消息
        /// </summary>
        event EventHandler<CourseNoticeChangedArgs> CourseNoticeChanged;

        /// <summary>
        /// 课程会议员工分享改变
        /// </summary>
        event EventHandler<TrainingMeetingShareViewNotification> TrainingMeetingShareViewNotificationArrived;

        /// <summary>
        /// 课程会议员工改变
        /// </summary>
        event EventHandler<TrainingMeetingChangedNotification> TrainingMeetingChangedNotificationArrived;

        /// <summary>
        /// 会议监听 
        /// </summary>
        event EventHandler<MeetingHangupNotification> MeetingHangupNotificationArrived;

        /// <summary>
        /// 收到课程终端状态变更
        /// </summary>
        event EventHandler<LiveStates> TerminalStateChanged;

        #region 课程相关

        /// <summary>
        /// 报名课程
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        Task<ApplyCourseResult> ApplyCourseAsync(LocalCourse course);

        /// <summary>
        /// 设置已报名，已结束课程，预约状态
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        Task<ApplyCourseResult> ApplyPassedCourseAsync(LocalCourse course);

        /// <summary>
        /// 修改课程
        /// </summary>
        /// <param name="course"></param>
        /// <returns></returns>
        Task<CourseResult> UpdateCourseAsync(LocalCourse course);

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> DeleteCourseAsync(string courseId);

        /// <summary>
        /// 根据筛选条件获取课程
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <param name="filters"></param>
        /// <returns></returns>
        IEnumerable<LocalCourse> GetAppliedCourses(int pageIndex, int pageSize, string keyWord, IEnumerable<CourseFilter> filters);

        /// <summary>
        /// 获取课程详细信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<LocalCourse> GetCourseById(string courseId, bool isTeacher);

        /// <summary>
        /// 开始上课
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseStartedInfo> StartCourseAsync(string courseId, ChannelDescription courseLiveMode);

        /// <summary>
        /// 结束课程上课
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> FinishCourseAsync(string courseId);

        /// <summary>
        /// 换台
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<bool> ChangeTerminalAsync(string courseId, string terminalId);
        /// <summary>
        /// 离开课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<bool> LeaveClass(string courseId);

        /// <summary>
        /// 订阅课程，使得接收课程信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> SubscribeCourseAsync(string courseId);

        /// <summary>
        /// 取消课程订阅，使得接收课程信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> UnSubscribeCourseAsync(string courseId);

        /// <summary>
        /// 获取在线人数
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        int GetCourseOnLineMemberCount(string courseId);

        /// <summary>
        /// 获取课程在线人信息列表
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="startIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<OnlineMembersInfo> GetCourseMembersAsync(string courseId, int startIndex, int pageSize);
        #endregion

        #region 高价值视频
        /// <summary>
        /// 获取已上传视频列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        IEnumerable<LocalVideo> GetUploadVideos(int pageIndex, int pageSize, string keyWord, string categoryId);

        /// <summary>
        /// 获取已上传视频列表
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="keyWord"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        IEnumerable<LocalVideo> GetSecoundUploadVideos(int pageIndex, int pageSize, string keyWord, string categoryId, string secoundCategoryId);

        /// <summary>
        /// 获取一级高价值视频分类
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<VideoCategory>> GetValuableVideoCategories();

        /// <summary>
        /// 获取二级高价值视频分类
        /// </summary>
        /// <param name="categoryId">categoryId</param>
        /// <returns></returns>
        Task<IEnumerable<VideoCategory>> GetValuableSecoundCategories(string categoryId);
        #endregion  

        #region 处理平台订单
        /// <summary>
        /// 生成平台订单
        /// </summary>
        /// <param name="commodity"></param>
        /// <param name="commodityId"></param>
        /// <returns></returns>
        Task<OrderFormInfo> CreateOrderForm(Commodity commodity, string commodityId,string name);

        /// <summary>
        /// 重新获取支付结果
        /// </summary>
        /// <param name="commodity"></param>
        /// <param name="commodityId"></param>
        /// <returns></returns>
        Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId);

        /// <summary>
        /// Gets the URL of the course agreement.
        /// </summary>
        Task<string> GetCourseAgreementUrl();
        #endregion

        /// <summary>
        /// Records that the given item was browsed. It returns nothing, so callers get no result
        /// back.
        /// </summary>
        void CreateBrowseTrainingRecord(string id, TrainingType type);

        #region 课程助教
        /// <summary>
        /// 添加课程助教
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        Task<AddCourseAssistantState> AddCourseAssistantAsync(string courseId, string userId);

        /// <summary>
        /// 删除课程助教
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        Task<bool> DeleteCourseAssistantAsync(string courseId, string userId);

        /// <summary>
        /// 查询课程助教
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<List<AccountDetail>> FindCourseAssistantAsync(string courseId);
        #endregion

        #region 课程嘉宾

        /// <summary>
        /// 添加课程嘉宾
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        Task<AddCourseGuestState> AddCourseGuestAsync(string courseId, string userId);

        /// <summary>
        /// 删除课程嘉宾
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        Task<bool> DeleteCourseGuestAsync(string courseId, string userId);

        /// <summary>
        /// 查询课程嘉宾
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<List<AccountDetail>> FindCourseGuestAsync(string courseId);
        #endregion

        #region 课程推荐

        /// <summary>
        /// 获取课程推荐信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CoursePromotion> GetCoursePromotionAsync(string courseId);

        #endregion

        #region 课程公告

        /// <summary>
        /// 更新课程公告
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="notice"></param>
        /// <returns></returns>
        Task<bool> UpdateCourseNoticeAsync(string courseId, string notice);

        #endregion

        #region 学生与会议
        /// <summary>
        /// 操作课程会议成员
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="meetingMemberId"></param>
        /// <param name="operateType"></param>
        /// <returns></returns>
        Task<OperateCoursetMeetingState> OperateCoursetMeetingMembers(string courseId, string meetingMemberId, MessageOperateType operateType);

        /// <summary>
        /// 查询课程参与者
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<List<AccountDetail>> FindCourseParticipantAsync(string courseId);

        /// <summary>
        /// 创建培训会议
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="accountId"></param>
        /// <param name="accountName"></param>
        /// <param name="loginSource"></param>
        /// <param name="isOpenCamera"></param>
        /// <returns></returns>
        Task<TrainingMeetingLiveResult> CreateTrainingMeetingRoomAsync(string courseId, string accountId, string accountName, LoginSource loginSource, bool isOpenCamera);

        /// <summary>
        /// 进入培训会议
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="memberId"></param>
        /// <param name="memberName"></param>
        /// <param name="loginSource"></param>
        /// <param name="trainningRoleTypeInChatting"></param>
        /// <returns></returns>
        Task<TrainingMeetingLiveResult> EnterTrainingMeetingRoomAsync(string roomId, string memberId, string memberName, LoginSource loginSource, TrainningRoleTypeInChatting trainningRoleTypeInChatting, bool isOpenCamera);

        /// <summary>
        /// 退出培训议
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="memberId"></param>
        /// <returns></returns>
        Task<bool> ExitTrainingMeetingAsync(string roomId, string memberId, string memberName, LoginSource loginSource, TrainningRoleTypeInChatting trainningRoleTypeInChatting, bool forceClosed);

        /// <summary>
        /// 员工分享画面
        /// </summary>
        /// <param name="trainingShareStates"></param>
        /// <param name="trainingShareType"></param>
        /// <param name="roomId"></param>
        /// <param name="memberId"></param>
        /// <param name="memberName"></param>
        /// <returns></returns>
        Task<TrainingMeetingShareViewResult> TrainingMeetingShareViewAsync(TrainingShareStates trainingShareStates, TrainingShareType trainingShareType, string roomId, string memberId, string memberName, 
            TrainningRoleTypeInChatting trainningRoleTypeInChatting, LoginSource loginSource, string terminalId);

        /// <summary>
        /// Reports a member's camera state and whether a terminal is present. When one is, its
        /// terminal id is sent too.
        /// </summary>
        Task<bool> UpdateTrainingMeetingMemberDeviceStatesAsync(string roomId, string memberId, bool isOpenCamera, bool isExistTerminal, string terminalId);

        #endregion
    }
}
