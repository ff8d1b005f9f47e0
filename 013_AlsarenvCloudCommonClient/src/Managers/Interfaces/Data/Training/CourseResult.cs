namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// Result of a course operation. Members take implicit values from zero in declaration order,
    /// so new results go at the end or stored or transmitted numbers shift meaning. Fail covers
    /// causes not listed here. EmptyName and EmptyCourseName both exist for an empty course name,
    /// so callers checking for that case should test both.
    /// </summary>
    public enum CourseResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 失败  //其他原因
        /// </summary>
        Fail,
        /// <summary>
        /// 课已经开始了
        /// </summary>
        CourseAlreadyStarted,
        /// <summary>
        /// 课名重复
        /// </summary>
        DuplicatedName,
        /// <summary>
        /// 课名为空
        /// </summary>
        EmptyName,
        /// <summary>
        /// 课程简介超过限制大小
        /// </summary>
        TooLongInformation,
        /// <summary>
        /// 时间格式错误
        /// </summary>
        DateTimeCannotBePastedTime,
        /// <summary>
        /// 截止时间应该在开始时间前
        /// </summary>
        DeadlineShoudLessThanStartTime,
        /// <summary>
        /// 课程时间长度低于0
        /// </summary>
        DurationShouldRatherThanZero,
        /// <summary>
        /// 获取服务器Url失败
        /// </summary>
        GetServerUrlFail,
        /// <summary>
        /// 上传海报到服务器失败
        /// </summary>
        UpLoadPosterFail,
        /// <summary>
        /// 这节课报名已截至
        /// </summary>
        CourseSignedUpDeadlineHasBeenUp,
        /// <summary>
        /// 报名者还没达到时间不能占用讲师时间
        /// </summary>
        StartTimeNotArrived,
        /// <summary>
        /// 课程报名未通过
        /// </summary>
        CourseApplyNotPassed,
        /// <summary>
        /// 课程未开始
        /// </summary>
        CourseNotStart,
        /// <summary>
        /// 这门课已经过课了 学习此课是无意义的
        /// </summary>
        CourseHasEnded,
        /// <summary>
        /// 课程报名信息已经通过或者正在审核中
        /// </summary>
        CourseHasApprovedOrInApproval,
        /// <summary>
        /// 老师之前需要关掉之前课
        /// </summary>
        BeforeCourseNotEnd,
        /// <summary>
        /// 这节课过期
        /// </summary>
        CourseHasOverdue,
        /// <summary>
        /// 网络断掉
        /// </summary>
        NetworkDisconnection,
        /// <summary>
        /// 空的课程名
        /// </summary>
        EmptyCourseName,
        /// <summary>
        /// 课程时间长度格式错误
        /// </summary>
        CourseDurationFormatError,
        /// <summary>
        /// 日期不能为空
        /// </summary>
        DateTimeCannotBeEmpty,
        /// <summary>
        /// 创建课程时间太早
        /// </summary>
        CreateTimeTooEarly,
        /// <summary>
        /// 报名时间到了,暂不支持预约课程,请创建立即上课的课程
        /// </summary>
        NoSupportApplyCourseMeeting,
        OK,
        // The newer code's name of Success.
        Successful = Success,
    }
}
