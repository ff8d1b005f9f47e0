using System;
using System.Globalization;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 课程 base viewmodel
    /// </summary>
    /// <seealso cref="Alsaren.vCloud.Common.Client.Shared.Common.ViewModels.ViewModel" />
    internal abstract class AbstractCourseViewModel : ViewModel
    {
        /// <summary>
        /// Backing field for IsBusy, set while entering a course.
        /// </summary>
        private bool _isBusy;

        #region Properties

        /// <summary>
        /// Gets the teaching manager.
        /// </summary>
        /// <value>The teaching manager.</value>
        protected ITeachingManager TeachingManager { get; private set; }

        /// <summary>
        /// Gets the ui manager.
        /// </summary>
        /// <value>The ui manager.</value>
        protected IUIManager UiManager { get; private set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id => Course.Id;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Name, State, StarTime, Deadline and Duration read and write the wrapped LocalCourse
            // directly, so changes are shared with anything else holding that course.
            get => Course.Name;
            set
            {
                if (Course.Name != value)
                {
                    Course.Name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public CourseState State
        {
            get => Course.State;
            set
            {
                if (Course.State != value)
                {
                    Course.State = value;
                    OnPropertyChanged(() => State);
                }
            }
        }

        /// <summary>
        /// Gets or sets the star time.
        /// </summary>
        /// <value>The star time.</value>
        public DateTime StarTime
        {
            get => Course.StarTime;
            set
            {
                if (Course.StarTime != value)
                {
                    Course.StarTime = value;
                    OnPropertyChanged(() => StarTime);
                }
            }
        }

        /// <summary>
        /// Gets or sets the deadline.
        /// </summary>
        /// <value>The deadline.</value>
        public DateTime Deadline
        {
            get => Course.Deadline;
            set
            {
                if (Course.Deadline != value)
                {
                    Course.Deadline = value;
                    OnPropertyChanged(() => Deadline);
                }
            }
        }


        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public int Duration
        {
            get => Course.Duration;
            set
            {
                // Both sides are ints, so this is effectively an inequality test; any difference
                // of 1 or more passes.
                const double tolerance = 0.1;
                if (Math.Abs(Course.Duration - value) > tolerance)
                {
                    Course.Duration = value;
                    OnPropertyChanged(() => Duration);
                }
            }
        }

        /// <summary>
        /// Gets or sets the poster bytes.
        /// </summary>
        /// <value>The poster bytes.</value>
        public byte[] PosterBytes { get; set; }

        /// <summary>
        /// Gets the course.
        /// </summary>
        /// <value>The course.</value>
        protected LocalCourse Course { get; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractCourseViewModel" /> class.
        /// </summary>
        /// <param name="course">The course.</param>
        protected AbstractCourseViewModel(LocalCourse course)
        {
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            TeachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            Course = course;

            // The command runs EnterCourse, which toggles IsBusy around the entry attempt.
            EnterCourseCommand = new ButtonCommand(EnterCourse, "EnterCourse");

            // Removed in Dispose; until then every course detail update reaches this instance.
            TeachingManager.CourseDetailUpdated += OnCourseDetailUpdated;

            // Must run in the constructor: GetDescription also sets SortTime, which grouping
            // relies on.
            GroupDescription = GetDescription(course.StarTime);

            // Initial poster comes from local storage; UpdatePoster and InitializePosterBytes
            // fetch it later and raise the notification.
            PosterBytes = TeachingManager.GetLocalPoster(course.Poster);

        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Updates the poster.
        /// </summary>
        public void UpdatePoster()
        {
            // Unlike the constructor, this reassignment is announced so bound views refresh.
            PosterBytes = TeachingManager.GetCoursePoster(Course.Poster);
            OnPropertyChanged(() => PosterBytes);
        }

        /// <summary>
        /// Handles the <see cref="E:CourseDetailUpdated" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CourseDetailUpdateArgs"/> instance containing the event data.</param>
        protected abstract void OnCourseDetailUpdated(
            object sender, CourseDetailUpdateArgs e);

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>System.String.</returns>
        private string GetDescription(DateTime dateTime)
        {
            // Uses the current thread's culture, so the week boundaries and group labels depend on
            // the device locale.
            var culture = DateTimeFormatInfo.CurrentInfo;
            if (culture == null)
            {
                return string.Empty;
            }

            // Days from the course date back to the culture's first weekday, kept at zero or
            // below. Example: first day Monday(1), course on Wednesday(3): 1-3 = -2, so the week
            // starts two days earlier; course on Sunday(0): 1-0 = 1, minus 7 gives -6.
            var diffDays = culture.FirstDayOfWeek - dateTime.DayOfWeek;
            if (diffDays > 0)
            {
                diffDays -= 7;
            }

            // The time of day is kept, so SortTime is not midnight; courses in the same week still
            // get equal SortTime values only if they start at the same time of day.
            var firstDayOfWeek = dateTime.AddDays(diffDays);
            var lastDayOfWeek = firstDayOfWeek.AddDays(6);

            SortTime = firstDayOfWeek;

            // Label such as "2020-03-02 - 2020-03-08"; courses are grouped by this text.
            return $"{firstDayOfWeek:yyyy-MM-dd} - {lastDayOfWeek:yyyy-MM-dd}";
        }

        /// <summary>
        /// Gets the sort time.
        /// </summary>
        /// <value>The sort time.</value>
        public DateTime SortTime { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (value != _isBusy)
                {
                    _isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        /// <summary>
        /// Gets the enter course command.
        /// </summary>
        /// <value>The enter course command.</value>
        public ButtonCommand EnterCourseCommand { get; }

        /// <summary>
        /// Gets the group description.
        /// </summary>
        /// <value>The group description.</value>
        public string GroupDescription { get; }

        /// <summary>
        /// Enters the course.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected virtual async void EnterCourse(object obj)
        {
            try
            {
                // IsBusy stays true until the check and the opening of the live view finish, and
                // is always cleared in finally.
                IsBusy = true;
                if (CheckBeforeEnterCourse())
                {
                    await OpenLiveCourseView();
                }
            }
            catch (Exception e)
            {
                // Errors are logged only; the user gets no message from here.
                Logger.WriteLineError($"Enter course error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Checks the before enter course.
        /// </summary>
        protected abstract bool CheckBeforeEnterCourse();

        /// <summary>
        /// Opens the live course view.
        /// </summary>
        protected abstract Task OpenLiveCourseView();

        /// <summary>
        /// Initializes the poster bytes.
        /// </summary>
        protected async void InitializePosterBytes()
        {
            // A missing poster name falls back to the bundled default image without a network
            // request.
            if (string.IsNullOrEmpty(Course.Poster))
            {
                PosterBytes = LoadImageHelper.LoadDefaultCoursePoster();
            }
            else
            {
                try
                {
                    PosterBytes = await TeachingManager.GetCoursePosterAsync(Course.Poster);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Initialize poster error:{e}");
                }
            }
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The notification is posted on the main dispatcher because the await may resume on
            // another thread.
            platformManager.MainDispatcher.Invoke(() => OnPropertyChanged(() => PosterBytes));
        }

        /// <summary>
        /// Executes tasks that belong to a Dispose action or bubbles up a Dispose action.
        /// </summary>
        public override void Dispose()
        {
            // Unsubscribes before base disposal so no detail update reaches a disposed view model.
            TeachingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            base.Dispose();
        }

        #endregion Methods
    }
}
