/*
 * Base view model for a modal page that edits a training course, either a new one or an existing
 * one, as chosen by IsNew. The constructor resolves the training manager and builds an hour picker
 * (0–23) and a five-minute picker (0–55). InitializeCourse copies a LocalCourse into the backing
 * fields and starts loading its poster image in the background. Submitting writes the edited
 * values back into Course, joining each date with its picked hour and minute, then applies or
 * updates the course through the training manager. The base submit handling runs only on success,
 * and a hint message reports the outcome either way.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Client.ViewModels;
using System.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class AbstractCourseDetailPageViewModel : ModalPageViewModel
    {
        /// <summary>
        /// Image data for display; set from a local Poster file, the default poster, or the bytes
        /// downloaded for Course.Poster.
        /// </summary>
        private byte[] _posterBytes;
        private string _name;
        private string _teacherName;
        private string _information;
        private DateTime _startTime;
        private int _duration;
        private DateTime _deadLine;
        private int _selectedHour;
        private int _selectedMinute;
        private int _selectedDeadlineMinute;
        private int _selectedDeadlineHour;
        private CourseResult _submitResult;
        private string _poster;

        protected ITrainingManager TrainingManager { get; }

        protected bool IsNew { get; set; }

        /// <summary>
        /// A new path is read into PosterBytes only when that file exists locally; a missing path
        /// is still stored but leaves PosterBytes unchanged. Poster itself raises no change
        /// notification.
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


        public CourseResult SubmitResult
        {
            get => _submitResult;
            set
            {
                if (_submitResult != value)
                {
                    _submitResult = value;
                    OnPropertyChanged(() => SubmitResult);
                }
            }
        }

        public string CourseName
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => CourseName);
                }
            }
        }

        public string TeacherName
        {
            get => _teacherName;
            set
            {
                if (_teacherName != value)
                {
                    _teacherName = value;
                    OnPropertyChanged(() => TeacherName);
                }
            }
        }

        public string Information
        {
            get => _information;
            set
            {
                if (_information != value)
                {
                    _information = value;
                    OnPropertyChanged(() => Information);
                }
            }
        }

        public DateTime StartTime
        {
            get => _startTime;
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    OnPropertyChanged(() => StartTime);
                }
            }
        }

        public int Duration
        {
            get => _duration;
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    OnPropertyChanged(() => Duration);
                }
            }
        }

        public DateTime Deadline
        {
            get => _deadLine;
            set
            {
                if (_deadLine != value)
                {
                    _deadLine = value;
                    OnPropertyChanged(() => Deadline);
                }
            }
        }

        public byte[] PosterBytes
        {
            get { return _posterBytes; }
            set
            {
                if (_posterBytes != value)
                {
                    _posterBytes = value;
                    OnPropertyChanged(() => PosterBytes);
                }
            }
        }

        /// <summary>
        /// Hours 0 to 23, offered for both the start and deadline pickers.
        /// </summary>
        public List<int> AvailableHours { get; }

        public int SelectedHour
        {
            get { return _selectedHour; }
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
        /// Minutes in five-minute steps (0, 5, … 55), twelve values, so a loaded time whose minute
        /// isn't a multiple of five has no matching entry here.
        /// </summary>
        public List<int> AvailableMinutes { get; }

        public int SelectedMinute
        {
            get { return _selectedMinute; }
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
            get { return _selectedDeadlineHour; }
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
            get { return _selectedDeadlineMinute; }
            set
            {
                if (_selectedDeadlineMinute != value)
                {
                    _selectedDeadlineMinute = value;
                    OnPropertyChanged(() => SelectedDeadLineMinute);
                }
            }
        }

        /// <summary>
        /// The course being edited; SubmitApplyCourse writes the edited values into this same
        /// object before sending it.
        /// </summary>
        protected LocalCourse Course { get; set; }

        /// <summary>
        /// The poster loader reads this Course property, not the argument passed to
        /// InitializeCourse.
        /// </summary>
        protected AbstractCourseDetailPageViewModel(LocalCourse course)
        {
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            Course = course;
            AvailableHours = new List<int>();
            for (int i = 0; i < 24; i++)
            {
                AvailableHours.Add(i);
            }

            AvailableMinutes = new List<int>();
            // Stepping by 5 up to 60 gives 60 / 5 = 12 entries.
            for (int i = 0; i < 60; i += 5)
            {
                AvailableMinutes.Add(i);
            }
        }

        /// <summary>
        /// Assigns backing fields directly, so no change notifications are raised and existing
        /// bindings are not told of these values. The pickers are seeded from the stored times; for
        /// example, a start at 09:30 gives SelectedHour 9 and SelectedMinute 30.
        /// </summary>
        protected void InitializeCourse(LocalCourse course)
        {
            _name = course.Name;
            _information = course.Information;
            _startTime = course.StarTime;
            _deadLine = course.Deadline;
            _duration = course.Duration;
            // Shows the teacher's nickname, falling back to the plain name when the nickname is
            // null or empty.
            _teacherName = string.IsNullOrEmpty(course.Teacher.NickName) ? course.Teacher.Name : course.Teacher.NickName;
            _selectedHour = course.StarTime.Hour;
            _selectedMinute = course.StarTime.Minute;
            _selectedDeadlineHour = course.Deadline.Hour;
            _selectedDeadlineMinute = course.Deadline.Minute;
            _poster = course.Poster;
            // The poster loader is async void, so InitializeCourse returns before the poster has
            // loaded.
            InitializePosterBytes();
        }

        /// <summary>
        /// Callers can't await this, so every exception is caught and logged here. On mobile logins
        /// no poster is requested and PosterBytes stays as it was.
        /// </summary>
        private async void InitializePosterBytes()
        {
            try
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                if (platformManager.LoginSource != LoginSource.MobileDevice)
                {
                    IsBusy = true;
                    var teachingManager = AppManager.Instance.GetManager<ITrainingManager>();
                    // An empty poster name means the course has no poster, so the bundled default
                    // image is used instead of a server request.
                    if (Course!=null&&string.IsNullOrEmpty(Course.Poster))
                    {
                        PosterBytes = LoadImageHelper.LoadDefaultCoursePoster();
                    }
                    else
                    {
                        PosterBytes = await teachingManager.GetCoursePosterAsync(Course.Poster);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Load course poster error {0}", e));
            }
            finally
            {
                // Runs on every path, including the mobile path that never set IsBusy, so IsBusy
                // ends false after each call.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Replaces the base submit behaviour; the base handler is invoked later, and only after
        /// the training manager returns Success.
        /// </summary>
        protected override void OnExecuteSubmitCommand(object o)
        {
            SubmitApplyCourse(o);
        }

        /// <summary>
        /// Async void, so failures are handled here and reported through SubmitResult and a hint
        /// message.
        /// </summary>
        private async void SubmitApplyCourse(object o)
        {
            try
            {
                // Disabled first so another tap can't start a second submit while this one awaits;
                // re-enabled in finally.
                SubmitCommand.IsEnabled = false;
                Course.Name = CourseName;
                // An empty teacher name falls back to the current account's display name.
                Course.Teacher.Name = string.IsNullOrEmpty(TeacherName)
                    ? AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.DisplayName
                    : TeacherName;
                Course.Information = Information;
                Course.Duration = Duration;
                // Only the date part of StartTime is kept and the picked time is added to it: a
                // StartTime at 09:30 with SelectedHour 14 and SelectedMinute 45 becomes 14:45 on
                // the same day. Deadline is built the same way.
                Course.StarTime = StartTime.Date.AddHours(SelectedHour).AddMinutes(SelectedMinute);
                Course.Deadline = Deadline.Date.AddHours(SelectedDeadLineHour).AddMinutes(SelectedDeadLineMinute);
                Course.Poster = Poster;
                IsBusy = true;
                // The request is sent only when the last result is Success. After a failure the
                // result is reset in the finally block, so a later submit sends again.
                if (SubmitResult == CourseResult.Success)
                {
                    if (IsNew)
                    {
                        SubmitResult = await TrainingManager.ApplyCourseAsync(Course);
                    }
                    else
                    {
                        // An edited course is set back to NoApproval before the update is sent.
                        Course.ApplyState = ApplyState.NoApproval;
                        SubmitResult = await TrainingManager.UpdateCourseAsync(Course);
                    }

                    if (SubmitResult == CourseResult.Success)
                    {
                        // Base submit handling runs only when the apply or update call returned
                        // Success.
                        base.OnExecuteSubmitCommand(o);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is recorded as Fail, which the finally block then shows as the
                // hint text.
                SubmitResult = CourseResult.Fail;
                Logger.WriteLineError($"SubmitApplyCourse ex:{e}");
            }
            finally
            {
                SubmitCommand.IsEnabled = true;
                IsBusy = false;
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                // Success shows the SubmitApplyCourseSuccessed key; any other result shows the
                // enum name, such as Fail.
                uiManager.ShowHintMessage(SubmitResult == CourseResult.Success
                    ? "SubmitApplyCourseSuccessed"
                    : SubmitResult.ToString());
                // Written to the field rather than the property, so this reset raises no change
                // notification.
                _submitResult = CourseResult.Success;
            }
        }
    }
}
