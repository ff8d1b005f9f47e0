/*
 * Result codes for course operations, with explicit values 0 to 21. Success is 0 and Fail is 1;
 * the other values name specific validation, timing, poster upload, approval and network failures.
 * Because every value is written out, a stored number keeps its meaning even if members are
 * reordered.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public enum CourseResult
    {
        // 成功
        Success = 0,

        // 失败
        Fail = 1,

        // 课程已开始
        CourseAlreadyStarted = 2,

        // 重复课程名称
        DuplicatedName = 3,

        // 空的名字
        EmptyName = 4,

        // 课程介绍过长
        TooLongInformation = 5,

        // 开始时间应该是晚于现在
        DateTimeCannotBePastedTime = 6,

        // 终止报名日期应该早于课程开始日期
        DeadlineShoudLessThanStartTime = 7,

        // 课程时长应该大于0
        DurationShouldRatherThanZero = 8,

        // 获取海报ft上传地址失败
        GetServerUrlFail = 9,

        // 上传课程海报失败
        UpLoadPosterFail = 10,

        // 超过了课程报名最迟时间
        CourseSignedUpDeadlineHasBeenUp = 11,

        // 还没有开始
        StartTimeNotArrived = 12,

        /// <summary>
        /// Value 13: the course application has not been approved.
        /// </summary>
        CourseApplyNotPassed = 13,

        // 课程没有开始
        CourseNotStart = 14,

        // 课程已结
        CourseHasEnded = 15,

        // 课程已被通过，或者已经申请
        CourseHasApprovedOrInApproval = 16,

        // 已经申请一个课程了，不用重复提交
        BeforeCourseNotEnd = 17,

        // 课程已过最迟要求
        CourseHasOverdue = 18,
        // 网络异常
        NetworkDisconnection = 19,

        // 前课程名称为空
        EmptyCourseName = 20,

        // 课程时长格式错误
        CourseDurationFormatError = 21
    }
}
