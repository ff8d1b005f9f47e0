using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// The page that promotes a course to others (UsCourseViewModel opens
    /// it for a course that may be promoted): it carries the course the page presents.
    /// </summary>
    public class PromoteCoursePageViewModel : BasePageViewModel, IPromoteCoursePageViewModel
    {
        public string CourseId { get; }

        public string CourseName { get; }

        public PromoteCoursePageViewModel(string courseId, string courseName)
        {
            Description = "PromoteCourse";
            CourseId = courseId;
            CourseName = courseName;
        }
    }
}
