/*
 * Course application page: with no course passed, it marks the page as new and starts from an
 * empty LocalCourse whose teacher name is the current account's display name, or null when no
 * account detail exists. In both cases the course is stored in Course and then passed to
 * InitializeCourse.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    internal class UsCoursePageViewModel: AbstractCourseDetailPageViewModel, IUsCoursePageViewModel
    {
        #region Constructors

        public UsCoursePageViewModel(LocalCourse course = null):base(course)
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            this.Description = "ApplyCourse";
            this.CloseCommand.Description = "Cancel";
            // 新课程
            if (course == null)
            {
                this.IsNew = true;
                //设置课程初始值
                course = new LocalCourse
                {
                    Teacher = new TeacherInfo
                    {
                        Name = accountManager.CurrentAccountDetail?.DisplayName
                    }
                };
            }

            this.Course = course;
            this.InitializeCourse(course);
        }


        #endregion
    }
}
