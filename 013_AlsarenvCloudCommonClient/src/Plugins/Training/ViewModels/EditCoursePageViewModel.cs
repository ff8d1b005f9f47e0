/*
 * Backs a page for applying for a new course or editing an existing one. When no course is given,
 * the constructor builds a private course for the current account; it then offers four
 * availability choices and loads the fields through InitializeCourse. On submit, the edited fields
 * are copied back onto Course, and TrainingManager either applies for the course or updates it.
 * Base submit handling runs only on a Success result, and a hint message reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class EditCoursePageViewModel: AbstractCourseDetailPageViewModel, IEditCoursePageViewModel
    {
        /// <summary>
        /// True when the constructor received no course; on submit this chooses ApplyCourseAsync
        /// over UpdateCourseAsync.
        /// </summary>
        private bool _isNew;
        
        private CourseResult _submitResult;
        public CourseResult SubmitResult
        {
            get { return _submitResult; }
            set
            {
                if (_submitResult != value)
                {
                    _submitResult = value;
                    OnPropertyChanged(()=>SubmitResult);
                }
            }
        }

        private CourseAvailability _selectedPermissionType;

        public CourseAvailability SelectedPermissionType
        {
            get { return _selectedPermissionType; }
            set
            {
                if (_selectedPermissionType != value)
                {
                    _selectedPermissionType = value;
                    OnPropertyChanged(()=>SelectedPermissionType);
                }
            }
        }

        public List<CourseAvailability> PermissionTypes { get; }

        public EditCoursePageViewModel(LocalCourse course = null) : base(course)
        {
            var am = AppManager.Instance.GetManager<IAccountManager>();
            Description = "ApplyCourse";
            CloseCommand.Description = "Cancel";
            if (course == null)
            {
                _isNew = true;
                course = new LocalCourse()
                {
                    CourseAvailability = CourseAvailability.Private,
                    Teacher = new TeacherInfo()
                    {
                        Name = am.CurrentAccountDetail?.DisplayName,
                    }
                };
            }
            Course = course;
            PermissionTypes = new List<CourseAvailability>
            {
                CourseAvailability.Private,
                CourseAvailability.PublicPayment,
                CourseAvailability.PublicPasswd,
                CourseAvailability.PublicForever
            };
            // Picks the list entry equal to the course's availability; an availability outside the
            // four listed yields the enum's default value.
            SelectedPermissionType = PermissionTypes.FirstOrDefault(x => x == course.CourseAvailability);
            InitializeCourse(course);
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            SubmitApplyCourseAsync(o);
        }

        /// <summary>
        /// Being async void, nothing awaits this method, so every exception has to be caught here.
        /// The submit button stays disabled while the request is outstanding to block a second
        /// submit.
        /// </summary>
        private async void SubmitApplyCourseAsync(object o)
        {
            try
            {
                SubmitCommand.IsEnabled = false;
                Course.Name = CourseName;

                // An empty teacher name falls back to the current account's display name.
                Course.Teacher.Name = string.IsNullOrEmpty(TeacherName) == false ? TeacherName : AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName;
                Course.Information = Information;
                Course.Duration = Duration;
                // Only the date part of each picked day is kept, then the chosen hour and minute
                // are added. For example, SelectedHour 9 and SelectedMinute 30 give that day at
                // 09:30, whatever time StartTime held.
                Course.StarTime = StartTime.Date.AddHours(SelectedHour).AddMinutes(SelectedMinute);
                Course.Deadline = Deadline.Date.AddHours(SelectedDeadLineHour).AddMinutes(SelectedDeadLineMinute);
                Course.Poster = Poster;
                Course.CourseAvailability = SelectedPermissionType;
                Course.MyCourseRole = Protocol.Infrastructures.CourseRole.Teacher;
                IsBusy = true;
                // The request is sent only when the last result is Success. After a failure the
                // result is reset in the finally block, so a later submit sends again.
                if(_submitResult == CourseResult.Success)
                {
                    if (_isNew)
                    {
                        _submitResult = await TrainingManager.ApplyCourseAsync(Course);
                    }
                    else
                    {
                        // An edited course has its ApplyState set to Expecting before the update
                        // is sent.
                        Course.ApplyState = ApplyState.Expecting;
                        _submitResult = await TrainingManager.UpdateCourseAsync(Course);
                    }

                    if (_submitResult == CourseResult.Success)
                    {
                        // Base submit handling runs only after the manager call returns Success.
                        base.OnExecuteSubmitCommand(o);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception turns the result into Fail, so the finally block shows the Fail
                // text instead of the success hint.
                _submitResult = CourseResult.Fail;
                Logger.WriteLineError($"SubmitApplyCourse ex:{e}");
            }
            finally
            {
                SubmitCommand.IsEnabled = true;
                IsBusy = false;
                // On Success the success message key is shown; otherwise the result's enum name is
                // shown, for example Fail.
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage(_submitResult == CourseResult.Success
                    ? "SubmitApplyCourseSuccessed" : _submitResult.ToString());
                _submitResult = CourseResult.Success;
            }
        }
    }
}
