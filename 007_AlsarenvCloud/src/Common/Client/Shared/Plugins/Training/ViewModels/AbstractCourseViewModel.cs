/*
 * Wraps one LocalCourse as a bindable view model for course lists, with most properties reading
 * and writing straight through to the Course object and raising a change notification, so edits
 * land on the course instance itself. Construction pulls the UI, training, cloud client and
 * platform managers from AppManager, wires the enter and detail commands, subscribes to the
 * training manager's CourseDetailUpdated event and loads a local poster. Subclasses must handle
 * that event and may override EnterCourse, and DoDispose detaches the handler again. The detail
 * command sends unpaid fee courses on mobile to a purchase page and everything else to the detail
 * page.
 */
using System;
using Xamarin.Forms;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Resources;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public abstract class AbstractCourseViewModel : AbstractTraningViewModel
    {
        private string _courseStateString;
        private bool _isSignedUp;

        #region Properties

        /// <summary>
        /// 课程TraningManager
        /// </summary>
        protected ITrainingManager TrainingManager { get; private set; }

        /// <summary>
        /// 界面UIManager
        /// </summary>
        protected IUIManager UiManager { get; private set; }

        /// <summary>
        /// VCloudManager
        /// </summary>
        protected IvCloudClientManager VCloudClientManager { get; private set; }

        /// <summary>
        /// 平台Manager
        /// </summary>
        protected IPlatformManager PlatformManager { get; private set; }

        /// <summary>
        /// ID
        /// </summary>
        public override string Id
        {
            get { return Course.Id; }
        }

        /// <summary>
        /// CreateTime
        /// </summary>
        public override DateTime CreateTime
        {
            get { return Course.CreateTime; }
        }

        /// <summary>
        /// Read-only passthrough that raises no change notification, so a new ApplyState on Course
        /// shows only when a binding rereads it.
        /// </summary>
        public ApplyState ApplyState
        {
            get { return Course.ApplyState; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public override string Name
        {
            get { return Course.Name; }
            set
            {
                // Setters here compare with the current Course value and return early, so an
                // unchanged assignment raises no PropertyChanged.
                if (Course.Name == value) return;
                Course.Name = value;
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// State
        /// </summary>
        public CourseState State
        {
            get { return Course.State; }
            set
            {
                if (Course.State == value)
                    return;
                Course.State = value;
                OnPropertyChanged(() => State);
            }
        }

        /// <summary>
        /// StarTime
        /// </summary>
        public override DateTime StarTime
        {
            get { return Course.StarTime; }
            set
            {
                if (Course.StarTime == value) return;
                Course.StarTime = value;
                OnPropertyChanged(() => StarTime);
            }
        }

        /// <summary>
        /// Deadline
        /// </summary>
        public DateTime Deadline
        {
            get { return Course.Deadline; }
            set
            {
                if (Course.Deadline == value) return;
                Course.Deadline = value;
                OnPropertyChanged(() => Deadline);
            }
        }

        /// <summary>
        /// Duration
        /// </summary>
        public override int Duration
        {
            get { return Course.Duration; }
            set
            {
                // Duration is an int, so any real difference is at least 1 and clears the 0.0001
                // threshold; only an equal value skips the write and notification.
                var delta = 0.0001;
                if (Math.Abs(Course.Duration - value) > delta)
                {
                    Course.Duration = value;
                    OnPropertyChanged(() => Duration);
                }
            }
        }


        /// <summary>
        /// 课程信息
        /// </summary>
        public LocalCourse Course { get; }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Both commands are created once in the constructor; EnterCourse does nothing unless a
        /// subclass overrides it.
        /// </summary>
        public ButtonCommand EnterCourseCommand { get; }
        public ButtonCommand DetailCommand { get; }

        #endregion Commands

        public String CourseStateString
        {
            get { return _courseStateString; }
            set
            {
                if (value != _courseStateString)
                {
                    _courseStateString = value;
                    OnPropertyChanged(() => CourseStateString);
                }
            }
        }

        /// <summary>
        /// 收费课程
        /// </summary>
        public bool IsFee
        {
            // Derived on each read from CourseAvailability and never notified, so a change of
            // availability is not pushed to bindings.
            get { return Course.CourseAvailability == CourseAvailability.Fee; }
        }

        /// <summary>
        /// 支付标志
        /// </summary>
        public bool IsPaid
        {
            get { return Course.IsPaid; }
            set
            {
                // Unlike Name or State, this setter has no equality check and raises
                // PropertyChanged on every assignment, even with the same value.
                Course.IsPaid = value;
                OnPropertyChanged(() => IsPaid);
            }
        }

        

        public string CurrencySymbol
        {
            get { return Course.CurrencyType.GetCurrencySymbol(); }
        }

        public CurrencyType CurrencyType
        {
            get { return Course.CurrencyType; }
            set
            {
                Course.CurrencyType = value;
                OnPropertyChanged(() => CurrencyType);
                // CurrencySymbol is computed from CurrencyType, so its notification is raised here
                // too, or bound symbol text would keep the old currency.
                OnPropertyChanged(() => CurrencySymbol);
            }
        }

        public float Price
        {
            get { return Course.Price; }
            set
            {
                Course.Price = value;
                OnPropertyChanged(() => Price);
            }
        }

        public bool IsSignedUp
        {
            get { return _isSignedUp; }
            set
            {
                // Also notifies on every set; GotoCourseDetailInfo reads the backing field to
                // decide whether a purchase page is needed.
                _isSignedUp = value;
                OnPropertyChanged(() => IsSignedUp);
            }
        }

        protected AbstractCourseViewModel(LocalCourse course, bool isSignedUp = false)
        {
            IsSignedUp = isSignedUp;
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Course = course;
            EnterCourseCommand = new ButtonCommand(EnterCourse, "EnterCourse");
            DetailCommand = new ButtonCommand(GotoCourseDetailInfo, "GotoCourseDetail");

            // This subscription lasts until DoDispose removes it; until then the training manager
            // holds a reference to this view model.
            TrainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
            // Loads the poster synchronously; UpdatePoster and InitializePosterBytes replace it
            // later through other training manager loaders.
            PosterBytes = TrainingManager.GetLocalPoster(course.Poster, true);
        }

        private async void GotoCourseDetailInfo(object obj)
        {
            try
            {
                // Example: a Fee course, not signed up, with IsPaid false, on Android opens
                // BuyCourseViewModel; the same course on any other OS type, or once paid or signed
                // up, opens the detail page built from this view model.
                if (IsFee && !_isSignedUp && !IsPaid && 
                    (PlatformManager.OSType == OSType.Android || PlatformManager.OSType == OSType.IOS))
                {
                    await UiManager.ShowPageAsync<IBuyCourseViewModel>(new BuyCourseViewModel(Course, PosterBytes));
                }
                else
                {
                    await UiManager.ShowPageAsync<ICourseDetailPageViewModel>(new CourseDetailPageViewModel(this));
                }
            }
            catch (Exception e)
            {
                // Navigation failures are only logged, since an async void command handler has no
                // caller to receive the exception.
                Logger.WriteLineError($"OnExecuteEditAction course ex :{e}");
            }
        }

        public void UpdatePoster()
        {
            // Reloads the poster through the training manager, then raises the PosterBytes change
            // so bound images redraw.
            PosterBytes = TrainingManager.GetCoursePoster(Course.Poster, true);
            OnPropertyChanged(() => PosterBytes);
        }

        /// <summary>
        /// Runs for every CourseDetailUpdated the training manager raises, with no filtering here,
        /// so subclasses must check which course changed.
        /// </summary>
        protected abstract void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e);
        protected virtual async void EnterCourse(object obj)
        {
        }

        protected async void InitializePosterBytes ()
        {
            // A null or empty poster key skips the training manager and uses the default course
            // poster.
            if (string.IsNullOrEmpty(Course.Poster))
            {
                PosterBytes = LoadImageHelper.LoadDefaultCoursePoster ();
            }
            else
            {
                PosterBytes = await TrainingManager.GetCoursePosterAsync(Course.Poster);
            }
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The notification is posted through the main dispatcher, because after the await this
            // method may resume off the UI thread.
            platformManager.MainDispatcher.Invoke(() => OnPropertyChanged(() => PosterBytes));
        }

        protected override void DoDispose()
        {
            // The null check lets disposal proceed even if the constructor threw before
            // TrainingManager was set.
            if (TrainingManager != null)
                TrainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            base.DoDispose();
        }
    }
}
