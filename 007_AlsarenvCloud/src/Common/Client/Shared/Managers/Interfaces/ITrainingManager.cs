using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.OrderForm;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Term;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Contract for the training feature: course posters, applied courses with paged loading,
    /// sign-up, live lessons, course orders and browse records. It is also loaded before the main
    /// page is shown.
    /// </summary>
    public interface ITrainingManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// 每页数据量
        /// </summary>
        int PageSize { get; }

        /// <summary>
        /// 历史课程管理器
        /// </summary>
        HistoryVideo HistoryVideo { get; }

        /// <summary>
        /// 录制端培训管理器
        /// </summary>
        RecorderLive RecorderLive { get; }

        /// <summary>
        /// 学员端培训管理器
        /// </summary>
        StudentLive StudentLive { get; }

        /// <summary>
        /// 讲师端培训管理器
        /// </summary>
        TeacherLive TeacherLive { get; }

        /// <summary>
        /// 当已选课程集合发生变化时
        /// </summary>
        event EventHandler<CollectionChangedArgs<LocalCourse>> AppliedCourseCollectionChanged;

        /// <summary>
        /// 当前已选中课程的成员（已报名学员）集合发送变化
        /// </summary>
        event EventHandler<CollectionChangedArgs<Data.Training.Student>> OnMembersCollectionChanged;

        /// <summary>
        /// 课程编辑参数变更
        /// </summary>
        event EventHandler<CourseDetailUpdateArgs> CourseDetailUpdated;

        /// <summary>
        /// 学员报名或者报名取消时触发
        /// </summary>
        event EventHandler<SignUpStateChangedArgs> SignedUpStateChanged;

        /// <summary>
        /// 课程订单已支付
        /// </summary>
        event EventHandler<OrderFormPaySuccessedArgs> OrderFormPaySuccessed;

        /// <summary>
        /// 获取课程海报
        /// </summary>
        /// <param name="imageToken"></param>
        /// <returns></returns>
        Task<byte[]> GetCoursePosterAsync(string imageToken);

        /// <summary>
        /// 获取本地的课程海报
        /// </summary>
        /// <param name="imageToken"></param>
        /// <param name="needDefault"></param>
        /// <returns></returns>
        byte[] GetLocalPoster(string imageToken, bool needDefault = true);

        /// <summary>
        /// 获取课程海报
        /// </summary>
        /// <param name="imageToken"></param>
        /// <param name="needDefault"></param>
        /// <returns></returns>
        byte[] GetCoursePoster(string imageToken, bool needDefault = true);
        /// <summary>
        /// 取消下载海报
        /// </summary>
        Task CancelDownloadPosterAsync();

        /// <summary>
        /// 当前已申请课程集合
        /// </summary>
        IList<LocalCourse> AppliedCourses { get; }

        /// <summary>
        /// 申请新课程
        /// </summary>
        /// <param name="localCourse"></param>
        Task<CourseResult> ApplyCourseAsync(LocalCourse localCourse);

        /// <summary>
        /// 更新课程
        /// </summary>
        /// <param name="localCourse"></param>
        Task<CourseResult> UpdateCourseAsync(LocalCourse localCourse);

        /// <summary>
        /// 删除课程
        /// </summary>
        /// <param name="courseId"></param>
        Task<CourseResult> DeleteCourseAsync(string courseId);

        /// <summary>
        /// 刷新当前已申请课程集合
        /// </summary>
        /// <param name="keyWord">模糊查询关键字</param>
        /// <param name="filters">搜索过滤条件</param>
        /// <returns>数据加载是否结束，true：数据加载完毕</returns>
        bool RefreshAppliedCourses(string keyWord, IEnumerable<CourseFilter> filters);

        /// <summary>
        /// 通过课程Id获取课程信息
        /// </summary>
        /// <param name="courseId"></param>
        /// <returns>课程信息</returns>
        Task<LocalCourse> GetCourseById(string courseId);

        /// <summary>
        /// 加载更多已选课程
        /// </summary>
        /// <param name="keyWord">模糊查询关键字</param>
        /// <param name="filters">搜索过滤条件</param>
        Task<bool> ShowMoreAppliedCourseAsync(string keyWord, IEnumerable<CourseFilter> filters);

        /// <summary>
        /// 报名课程
        /// </summary>
        /// <param name="courseId"></param>
        Task<CourseResult> SubscribeCourseAsync(string courseId);

        /// <summary>
        /// 取消报名
        /// </summary>
        /// <param name="courseId"></param>
        Task<CourseResult> UnSubscribeCourseAsync(string courseId);

        /// <summary>
        /// 获取当前选中课程的学员（报名成员）集合
        /// </summary>
        /// <returns></returns>
        Task GetCourseMembersByTeacherAsync(string courseId, string keyWord);

        /// <summary>
        /// 加载更多课程成员
        /// </summary>
        /// <returns></returns>
        Task GetMoreCourseMembersByTeacherAsync(string courseId, string keyWord);

        /// <summary>
        /// 重新开启直播
        /// </summary>
        void ReStartLive(DeviceChangedType deviceChangedType);

        /// <summary>
        /// 改变课程成员发言状态
        /// </summary>
        /// <param name="tableId">餐桌号</param>
        /// <param name="state">发言状态</param>
        /// <param name="isAllNoSpeaking">全员静音</param>
        /// <param name="memberId">会议成员帐号</param>
        Task<bool> SetStudentStateAsync(string tableId, SpeakingState state, bool isAllNoSpeaking, string memberId = "");

        /// <summary>
        /// 讲师离开课程
        /// </summary>
        Task<bool> TeacherLeaveCourseAsync();

        /// <summary>
        /// 提前进入课程
        /// </summary>
        /// <param name="courseId"></param>
        Task<bool> StartCourseInAdvance(string courseId);

        /// <summary>
        /// 创建订单
        /// </summary>
        /// <param name="commodity"></param>
        /// <param name="commodityId"></param>
        /// <param name="name"></param>
        Task<OrderFormInfo> CreateOrderForm(Commodity commodity, string commodityId, string name);

        /// <summary>
        /// 刷新订单支付结果
        /// </summary>
        /// <param name="commodity"></param>
        /// <param name="commodityId"></param>
        Task<OrderFormPaySuccessedArgs> RefreshPayResult(Commodity commodity, string commodityId);
        /// <summary>
        /// 获取课程协议详情
        /// </summary>
        Task<string> GetCourseAgreementUrl();
        /// <summary>
        /// Records that the user browsed the training item with this id; the type tells the kinds
        /// of training item apart.
        /// </summary>
        void CreateBrowseTrainingRecord(string id, TrainingType type);
    }
}
