namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// 查看课程类型
    /// </summary>
    public enum UsCourseFilterType
    {
        /// <summary>
        /// 用户能修改 删除的课程
        /// </summary>
        Modify, 
        /// <summary>
        /// 用户能删除课程  不能修改
        /// </summary>
        Delete,
        /// <summary>
        /// 浏览用户担任课程主讲人 或 授课助理的课程
        /// </summary>
        Assistant,
        /// <summary>
        /// 用户扮演报名者 或者 学习者 身份的课程
        /// </summary>
        Participants
    }
}
