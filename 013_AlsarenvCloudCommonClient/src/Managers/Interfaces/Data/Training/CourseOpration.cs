namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// What happened to a course that a training notice reports.
    /// </summary>
    public enum CourseOpration
    {
        None,
    }
}
