/*
 * A view model exposing one local course, read only.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces
{
    public interface ICourseViewModel
    {
        LocalCourse Course { get; }
    }
}
