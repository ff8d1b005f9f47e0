using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// The live page of a course for a student (OtherCourseViewModel opens it,
    /// Mobile's CourseLivePage shows it). Course, video and chat come from AbstractCourseStudentPageViewModel.
    /// </summary>
    public class StudentCourseLivePageViewModel : AbstractCourseStudentPageViewModel, IStudentCourseLivePageViewModel
    {
        public StudentCourseLivePageViewModel() : this(true)
        {
        }

        /// <param name="isLicenseAvailable">false when the course's licences are used up; the page then says so.</param>
        public StudentCourseLivePageViewModel(bool isLicenseAvailable)
        {
            if (!isLicenseAvailable)
            {
                UpdateCourseStateMessage("LicenseOverflow");
            }
        }
    }
}
