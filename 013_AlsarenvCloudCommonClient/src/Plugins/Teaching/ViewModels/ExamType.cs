namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 考试类型
    /// </summary>
    public enum ExamType
    {
        /// <summary>
        /// 学生主观答题
        /// </summary>
        SubjectiveExam,
        /// <summary>
        /// 自动答题
        /// </summary>
        ObjectiveExam,
    }
}
