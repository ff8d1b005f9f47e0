namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    /// <summary>
    /// The common part of a created course, which the full course extends.
    /// </summary>
    public class CourseCreatedBrief
    {
    }
}
