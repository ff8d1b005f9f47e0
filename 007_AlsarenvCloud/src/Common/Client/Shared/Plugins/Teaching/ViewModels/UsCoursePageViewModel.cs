/*
 * Backs a form for applying for a new course or editing an existing one. The constructor builds
 * the hour and minute choices and seeds the selections from the given course; when no course is
 * passed it creates a fresh one and marks the form as new. On submit, the form fields are copied
 * into the course and the start time and deadline are combined with the chosen hour and minute.
 * The course is then sent as an application or an update depending on that flag, and a hint
 * message reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using MessageBoxButtonEnum = Alsaren.IUS.Common.Client.Enums.MessageBoxButtonEnum;
using MessageBoxResult = Alsaren.IUS.Common.Client.Enums.MessageBoxResult;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    class UsCoursePageViewModel : AbstractCourseDetailPageViewModel, IUsCoursePageViewModel
    {
        /// <summary>
        /// Assigned but not read in this class; submission goes through TrainingManager.
        /// </summary>
        private readonly ITeachingManager _teachingManager;
        private readonly bool _isNew;
        /// <summary>
        /// Result of the last submit; exceptions force it to Fail, and its name becomes the hint
        /// key.
        /// </summary>
        private CourseResult _submitResult;
        private int _selectedHour;
        private int _selectedMinute;
        private int _selectedDeadlineMinute;
        private int _selectedDeadlineHour;
        private string _poster;

        public CourseResult SubmitResult
        {
            get
            {
                return _submitResult;
            }
            set
            {
                if (_submitResult != value)
                {
                    _submitResult = value;
                    OnPropertyChanged(() => SubmitResult);
                }
            }
        }

        /// <summary>
        /// Holds a file path. When a new value names an existing file, its bytes are read into
        /// PosterBytes. A path to a missing file still changes Poster but leaves PosterBytes as it
        /// was. No change notification is raised.
        /// </summary>
        public string Poster
        {
            get => _poster;
            set
            {
                if (_poster != value)
                {
                    _poster = value;
                    if (File.Exists(_poster))
                    {
                        PosterBytes = File.ReadAllBytes(Poster);
                    }
                }
            }
        }

        /// <summary>
        /// Filled with 0 to 23.
        /// </summary>
        public IList<int> AvailableHours { get; }

        public int SelectedHour
        {
            get => _selectedHour;
            set
            {
                if (value != _selectedHour)
                {
                    _selectedHour = value;
                    OnPropertyChanged(() => SelectedHour);
                }
            }
        }

        /// <summary>
        /// Filled in steps of 5, so 12 entries: 0, 5, up to 55.
        /// </summary>
        public IList<int> AvailableMinutes { get; }

        public int SelectedMinute
        {
            get => _selectedMinute;
            set
            {
                if (_selectedMinute != value)
                {
                    _selectedMinute = value;
                    OnPropertyChanged(() => SelectedMinute);
                }
            }
        }

        public int SelectedDeadLineHour
        {
            get => _selectedDeadlineHour;
            set
            {
                if (_selectedDeadlineHour != value)
                {
                    _selectedDeadlineHour = value;
                    OnPropertyChanged(() => SelectedDeadLineHour);
                }
            }
        }

        public int SelectedDeadLineMinute
        {
            get => _selectedDeadlineMinute;
            set
            {
                if (_selectedDeadlineMinute != value)
                {
                    _selectedDeadlineMinute = value;
                    OnPropertyChanged(() => SelectedDeadLineMinute);
                }
            }
        }

        public UsCoursePageViewModel(LocalCourse course = null)
            : base(course)
        {
            Description = "ApplyCourse";
            AvailableHours = new List<int>();
            for (int i = 0; i < 24; i++)
            {
                AvailableHours.Add(i);
            }

            AvailableMinutes = new List<int>();
            for (int i = 0; i < 60; i += 5)
            {
                AvailableMinutes.Add(i);
            }

            CloseCommand.Description = "Cancel";
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            // _isNew is set only here and decides between apply and update at submit time.
            if (course == null)
            {
                _isNew = true;
                course = new LocalCourse();
            }
            Course = course;
            _poster = course.Poster;
            // Backing fields are set directly, so no change notifications are raised during
            // construction.
            _selectedHour = course.StarTime.Hour;
            _selectedMinute = course.StarTime.Minute;
            _selectedDeadlineHour = course.Deadline.Hour;
            _selectedDeadlineMinute = course.Deadline.Minute;
            InitializeCourse(course);
        }

        protected override void OnExecuteSubmitCommand(object o)
        {
            SubmitApplyCourse(o);
        }

        /// <summary>
        /// Runs as async void, so every exception is caught here rather than passed to the command.
        /// </summary>
        private async void SubmitApplyCourse(object o)
        {
            try
            {
                Course.Name = CourseName;
                Course.Information = Information;
                Course.Duration = Duration;
                // Hour and minute are added to StartTime. If StartTime is at midnight, hour 9 and
                // minute 30 give 09:30 that day; any time StartTime already carries is added to.
                Course.StarTime = StartTime.AddHours(SelectedHour).AddMinutes(SelectedMinute);
                Course.Deadline = Deadline.AddHours(SelectedDeadLineHour).AddMinutes(SelectedDeadLineMinute);
                Course.Poster = Poster;
                // IsBusy is set only after the fields are copied and is cleared in finally on
                // every path.
                IsBusy = true;
                if (_isNew)
                {
                    SubmitResult = await TrainingManager.ApplyCourseAsync(Course);
                }
                else
                {
                    SubmitResult = await TrainingManager.UpdateCourseAsync(Course);
                }
                // The base submit handling runs only when the server reports Success.
                if (SubmitResult == CourseResult.Success)
                {
                    base.OnExecuteSubmitCommand(o);
                }
            }
            catch (Exception e)
            {
                SubmitResult = CourseResult.Fail;
                Logger.WriteLineError($"SubmitApplyCourse ex:{e}");
            }
            finally
            {
                IsBusy = false;
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                // Always shows a hint, even after an exception. Success uses its own key; any
                // other result uses the enum name as the key, so Fail shows "Fail".
                uiManager.ShowHintMessage((SubmitResult == CourseResult.Success) ? "SubmitApplyCourseSuccessed" : $"{SubmitResult}");
            }
        }
    }
}
