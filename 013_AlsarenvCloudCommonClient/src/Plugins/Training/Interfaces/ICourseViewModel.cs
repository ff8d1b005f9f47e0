/*
 * Course view model contract that exposes the local course it shows.
 */
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces
{
    /// <summary>
    /// 课程信息
    /// </summary>
    public interface ICourseViewModel
    {
        LocalCourse Course { get; }
    }
}
