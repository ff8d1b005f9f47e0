/*
 * Course page view model that exposes the read-only id of its course.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces
{
    public interface IAbstractCoursePageViewModel: IPageViewModel
    { 
           string CourseId { get; }
    }
}
