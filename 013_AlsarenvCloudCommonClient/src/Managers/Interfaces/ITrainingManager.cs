using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Steps of the add-terminal guide in display order; the values are implicit from zero, so
    /// inserting a member shifts every later value.
    /// </summary>
    public enum StepType
    {
        /// <summary>
        /// First guide step, shown before any terminal is added.
        /// </summary>
        StartGuide, // 开始向导
        AddTerminalGuide, // 添加终端向导
        SelectAddModeGuide, // 选择添加终端向导
        ScanQrGuide, // 扫码添加终端向导
        InpuTerminalInfoGuide, // 输入终端信息向导
        /// <summary>
        /// Last guide step; keep it last if callers compare steps by order.
        /// </summary>
        FinishGuide // 完成添加向导
    }

    /// <summary>
    /// 培训管理器
    /// </summary>
    public interface ITrainingManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// 分页大小
        /// </summary>
        int PageSize { get; }

        /// <summary>
        /// 点播视频管理类
        /// </summary>
        HistoryVideo HistoryVideo { get; }

        #region 单直播Model数据模型

        /// <summary>
        /// 学员
        /// </summary>
        StudentLive StudentLive { get; }

        /// <summary>
        /// 教师
        /// </summary>
        TeacherLive TeacherLive { get; }
        #endregion

        #region 培训讲座直播聊天室

        /// <summary>
        /// 培训直播聊天室
        /// </summary>
        TrainingChatRoom TrainingChatRoom { get; }
        #endregion

        #region 事件

        /// <summary>
            /// LocalCourses改变事件
            /// </summary>
        event EventHandler<CollectionChangedArgs<LocalCourse>> AppliedCourseCollectionChanged;

        /// <summary>
        /// 课程详情修改事件
        /// </summary>
        event EventHandler<CourseDetailUpdateArgs> CourseDetailUpdated;

        /// <summary>
        /// 报名状态改变事件
        /// </summary>
        event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        /// <summary>
        /// 订单支付成功事件
        /// </summary>
        event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;

        /// <summary>
        /// 课程通知更新事件
        /// </summary>
        event EventHandler<CourseNoticeChangedArgs> CourseNoticeChanged;

        /// <summary>
        /// 课程全员讨论模式改变事件
        /// </summary>
        event EventHandler<AllSpeakingStateChangedArgs> AllSpeakingStateChanged;

        #endregion

        /// <summary>
        /// 获取课程海报
        /// </summary>
        /// <returns></returns>
        Task<byte[]> GetCoursePosterAsync(string imageToken);

        #region 本地图片获取

        /// <summary>
        /// 获取课程海报(如果本地没有不会去下载)
        /// </summary>
        /// <returns></returns>
        byte[] GetLocalPoster(string imageToken, bool needDefault = true);

        /// <summary>
        /// 获取课程海报(如果本地没有且网络可用则会去下载)
        /// </summary>
        /// <returns></returns>
        byte[] GetCoursePoster(string imageToken, bool needDefault = true);

        /// <summary>
        /// 取消下载图片
        /// </summary>
        /// <returns></returns>
        Task CancelDownloadPosterAsync();

        #endregion

        #region 课程管理

        /// <summary>
        /// 本地已经申请的课程
        /// </summary>
        IList<LocalCourse> AppliedCourses { get; }

        /// <summary>
        /// 申请课程
        /// </summary>
        /// <param name="localCourse"></param>
        /// <returns></returns>
        Task<CourseResult> ApplyCourseAsync(LocalCourse localCourse);

        /// <summary>
        /// 修改课程
        /// </summary>
        /// <param name="localCourse"></param>
        /// <returns></returns>
        Task<CourseResult> UpdateCourseAsync(LocalCourse localCourse);

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> DeleteCourseAsync(string courseId);

        /// <summary>
        /// 刷新已经申请的课程
        /// </summary>
        bool RefreshAppliedCourses(string keyWord, IEnumerable<CourseFilter> filters);

        /// <summary>
        /// 根据课程ID获取完整的课程信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<LocalCourse> GetCourseById(string courseId, bool isTeacher);

        /// <summary>
        /// 加载更多的已经申请的课程
        /// </summary>
        Task<bool> ShowMoreAppliedCourseAsync(string keyWord, IEnumerable<CourseFilter> filters);

        /// <summary>
        /// 关注课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> SubscribeCourseAsync(string courseId);

        /// <summary>
        /// 取消关注课程
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<CourseResult> UnSubscribeCourseAsync(string courseId);

        /// <summary>
        /// 获取课程当前在线成员数量
        /// 如果当前模式是全员讨论， 则返回全部在线成员数量
        /// 如果当前模式是联合教学，则返回本台机器在线成员数量
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        int GetCourseOnLineMemberCount(string courseId);

        /// <summary>
        /// 获取会议的成员
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="startIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        Task<OnlineMembersInfo> GetCourseMembersAsync(string courseId, int startIndex, int pageSize);

        /// <summary>
        /// 重启音视频
        /// </summary>
        void ReStartLive(IList<DeviceChangedType> deviceChangedTypes);

        /// <summary>
        /// 修改学员的状态，可以
        /// 修改想要发言的成员的状态
        /// 修改本机的状态
        /// 修改除指定的成员之外的其他成员的状态
        /// </summary>
        /// <returns></returns>
        Task<bool> SetStudentStateAsync(string tableId, SpeakingState state, string memberId);

        /// <summary>
        /// 修改学员的状态
        /// </summary>
        /// <param name="tableId">会议室id</param>
        /// <param name="state"></param>
        /// <param name="exceptMemberIds">需要排除的参会人Id</param>
        /// <returns></returns>
        Task<bool> SetStudentStateAsync(string tableId, SpeakingState state, List<string> exceptMemberIds);

        /// <summary>
        /// 教师离开课程
        /// </summary>
        /// <returns></returns>
        Task<bool> TeacherLeaveCourseAsync();

        #endregion

        #region 创建订单

        /// <summary>
        /// 根据支付项目创建订单
        /// </summary>
        /// <param name="commodity"></param>
        /// <returns></returns>
        Task<OrderFormInfo> CreateOrderForm(Commodity commodity, string commodityId, string name);

        /// <summary>
        /// 刷新订单支付结果
        /// </summary>
        /// <returns></returns>
        Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId);

        #endregion

        /// <summary>
        /// 获取培训协议地址
        /// </summary>
        /// <returns></returns>
        Task<string> GetCourseAgreementUrl();

        /// <summary>
        /// 创建浏览培训记录
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        void CreateBrowseTrainingRecord(string id, TrainingType type);

        /// <summary>
        ///增加培训助手
        /// </summary>
        /// <param name="courseId">培训Id</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        Task<AddCourseAssistantState> AddCourseAssistantAsync(string courseId, string userId);

        /// <summary>
        ///删除培训助手
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        Task<bool> DeleteCourseAssistantAsync(string courseId, string userId);

        /// <summary>
        ///查询助教信息
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <returns></returns>
        Task<List<AccountDetail>> FindCourseAssistantAsync(string courseId);

        /// <summary>
        ///增加培训嘉宾
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        Task<AddCourseGuestState> AddCourseGuestAsync(string courseId, string userId);

        /// <summary>
        ///删除培训嘉宾
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="userId">用户Id</param>
        /// <returns></returns>
        Task<bool> DeleteCourseGuestAsync(string courseId, string userId);

        /// <summary>
        ///查询嘉宾信息
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <returns></returns>
        Task<List<AccountDetail>> FindCourseGuestAsync(string courseId);

        /// <summary>
        /// 通过课程Id查询分享人信息
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <returns></returns>
        Task<CoursePromotion> GetCoursePromotionAsync(string courseId);

        /// <summary>
        /// 更新课程通知
        /// </summary>
        /// <param name="courseId">课程Id</param>
        /// <param name="notice">通知内容</param>
        /// <returns></returns>
        Task<bool> UpdateCourseNoticeAsync(string courseId, string notice);

        /// <summary>
        /// 操作课程的参会人
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="meetingMemberId"></param>
        /// <param name="operateType"></param>
        /// <returns></returns>
        Task<bool> OperateCoursetMeetingMembers(string courseId, string meetingMemberId, MessageOperateType operateType);

        /// <summary>
        /// 根据课程Id查询课程参与人
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        Task<List<AccountDetail>> FindCourseParticipantAsync(string courseId);

        /// <summary>
        /// 更新课程状态
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns></returns>
        void UpdateCourseState(string courseId, CourseState state);
    }
}
