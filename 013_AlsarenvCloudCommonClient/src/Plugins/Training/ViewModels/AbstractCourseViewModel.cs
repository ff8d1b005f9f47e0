/*
 * Wraps a LocalCourse for display in training lists. Most properties read and write straight
 * through to the wrapped course. Name, State, StarTime, Deadline and Duration raise a change
 * notification only when the value differs, while IsPaid, Price, CurrencyType, CourseAvailability
 * and CredentialCode notify on every set. The constructor resolves four managers from AppManager,
 * builds the enter and detail commands, attaches the subclass's OnCourseDetailUpdated handler to
 * the training manager and loads the poster, and DoDispose detaches that handler again. Opening
 * details sends unpaid fee-based courses on Android and iOS to a purchase page and every other
 * case to the detail page.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class  AbstractCourseViewModel : AbstractTraningViewModel
    {

        /// <summary>
        /// Held only on the view model, not on Course, so it is whatever a subclass or caller last
        /// assigned and starts as null.
        /// </summary>
        private string _courseStateString;

        /// <summary>
        /// Kept on the view model rather than on Course. GotoCourseDetailInfo reads this field
        /// directly when deciding whether to show the purchase page.
        /// </summary>
        private bool _isSignedUp = false;

        /// <summary>
        /// Attached to TrainingManager.CourseDetailUpdated in the constructor and detached in
        /// DoDispose. Each subclass decides what to refresh when the event fires.
        /// </summary>
        protected abstract void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e);

        protected ITrainingManager TrainingManager { get; private set; }

        protected IUIManager UiManager { get; private set; }

        protected IvCloudClientManager VCloudClientManager { get; private set; }

        protected IPlatformManager PlatformManager { get; private set; }

        /// <summary>
        /// Id and the other read-through members dereference Course on every read, so they depend
        /// on the constructor having received a non-null course.
        /// </summary>
        public override string Id
        {
            get
            {
                return Course.Id;
            }
        }

        public override DateTime CreateTime
        {
            get
            {
                return Course.CreateTime;
            }
        }

        public ApplyState ApplyState
        {
            get
            {
                return Course.ApplyState;
            }
        }

        public override string Name
        {
            get
            {
                return Course.Name;
            }
            set 
            {
                if (Course.Name != value)
                {
                    Course.Name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        public CourseState State
        {
            get
            {
                return Course.State;
            }
            set
            {
                if (Course.State != value)
                {
                    Course.State = value;
                    OnPropertyChanged(() => State);
                }
            }
        }

        public override DateTime StarTime
        {
            get
            {
                return Course.StarTime;
            }
            set
            {
                if (Course.StarTime != value)
                {
                    Course.StarTime = value;
                    OnPropertyChanged(() => StarTime);
                }
            }
        }


        public DateTime Deadline
        {
            get
            {
                return Course.Deadline;
            }
            set
            {
                if (Course.Deadline != value)
                {
                    Course.Deadline = value;
                    OnPropertyChanged(() => Deadline);
                }
            }
        }

        public override int Duration
        {
            get
            {
                return Course.Duration;
            }
            // Both Course.Duration and value are int, so the difference is always a whole number.
            // For example, going from 60 to 61 gives 1 > 0.0001 and notifies, while 60 to 60 gives
            // 0 and leaves the course untouched.
            set
            {
                //有的情况下浮点相等的比较会有问题
                const double Delta = 0.0001;
                if (Math.Abs(Course.Duration - value) > Delta)
                {
                    Course.Duration = value;
                    OnPropertyChanged(() => Duration);
                }
            }
        }

        public LocalCourse Course { get; }

        public ButtonCommand EnterCourseCommand { get; }

        public ButtonCommand DetailCommand { get; }

        public string CourseStateString
        {
            get
            {
                return _courseStateString;
            }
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
        /// Derived from CourseAvailability on each read and has no setter of its own.
        /// GotoCourseDetailInfo uses it together with IsSignedUp and IsPaid.
        /// </summary>
        public bool IsFee
        {
            get
            {

                return Course.CourseAvailability == CourseAvailability.FeeBased;
            }
        }

        public bool IsPaid
        {
            get { return Course.IsPaid; }
            // Writes and notifies even when the value is unchanged, unlike the guarded setters
            // above.
            set
            {
                Course.IsPaid = value;
                OnPropertyChanged(() => IsPaid);
            }
        }

        /// <summary>
        /// Has no backing field. The CurrencyType setter raises this name as well, so bindings
        /// refresh the symbol whenever the currency is assigned.
        /// </summary>
        public string CurrencySymbol
        {
            get
            {
                return Course.CurrencyType.GetCurrencySymbol();
            }
        } 

        public Protocol.Infrastructures.OrderForms.CurrencyType CurrencyType
        {
            get
            {
                return Course.CurrencyType;
            }
            set
            {
                Course.CurrencyType = value;
                OnPropertyChanged(() => CurrencyType);
                OnPropertyChanged(() => CurrencySymbol);
            }
        }

        public float Price
        {
            get
            {
                return Course.Price;
            }
            set
            {
                Course.Price = value;
                OnPropertyChanged(() => Price);
            }
        }

        public bool IsSignedUp
        {
            get
            {
                return _isSignedUp;
            }
            set
            {
                if (value != _isSignedUp)
                {
                    _isSignedUp = value;
                    OnPropertyChanged(() => IsSignedUp);
                }
            }
        }

        public CourseAvailability CourseAvailability
        {
            get
            {
                return Course.CourseAvailability;
            }
            set
            {
                Course.CourseAvailability = value;
                OnPropertyChanged(() => CourseAvailability);
            }
        }

        public string CredentialCode
        {
            get
            {
                return Course.CredentialCode;
            }
            set
            {
                Course.CredentialCode = value;
                OnPropertyChanged(() => CredentialCode);
            }
        }

        /// <summary>
        /// Steps run in a fixed order. IsSignedUp is set first, the managers are resolved before
        /// they are used, and Course is assigned before the poster lookup reads course.Poster. A
        /// null course therefore throws at the last line of the constructor.
        /// </summary>
        protected AbstractCourseViewModel(LocalCourse course, bool isSignedUp = false)
        {
            this.IsSignedUp = isSignedUp;
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            VCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.Course = course;
            EnterCourseCommand = new ButtonCommand(EnterCourse, "EnterCourse");
            DetailCommand = new ButtonCommand(GotoCourseDetailInfo, "GotoCourseDetail");

            // The training manager now holds a reference to this view model until DoDispose
            // removes the handler.
            TrainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
            // Uses the synchronous GetCoursePoster. Assigning PosterBytes raises its own change
            // notification through the base setter.
            this.PosterBytes = TrainingManager.GetCoursePoster(course.Poster, true);
        }

        /// <summary>
        /// Bound to DetailCommand. As async void it cannot surface errors to the caller, so every
        /// failure is caught and logged here and no page is shown.
        /// </summary>
        private async void GotoCourseDetailInfo(object obj)
        {
            try
            {
                // The purchase page is considered only when all three conditions hold: the course
                // is fee-based, the user is not signed up, and the course is not paid.
                if (IsFee && !_isSignedUp && !IsPaid)
                {
                    // On other platforms an unpaid fee-based course falls through and opens the
                    // ordinary detail page.
                    if (PlatformManager.OSType == OSType.Android || PlatformManager.OSType == OSType.IOS)
                    {
                        await UiManager.ShowPageAsync<IBuyCourseViewModel>(new BuyCourseViewModel(Course, PosterBytes), false, true);
                        return;
                    }
                }

                // Passes this view model itself, so the detail page works on the same Course
                // instance.
                await UiManager.ShowPageAsync<ICourseDetailPageViewModel>(new CourseDetailPageViewModel(this));
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("OnExecuteEditAction course ex :{0}", ex));
            }
        }

        public void UpdatePoster()
        {
            this.PosterBytes = TrainingManager.GetCoursePoster(Course.Poster, true);
            OnPropertyChanged(() => PosterBytes); //发送属性改变通知
        }

        /// <summary>
        /// Bound to EnterCourseCommand. The base version does nothing, so entering a course only
        /// has an effect in subclasses that override it.
        /// </summary>
        protected virtual async void EnterCourse(object obj)
        { 
        }

        /// <summary>
        /// An empty or null Poster uses the bundled default image without a request. Otherwise the
        /// poster is awaited from the training manager. Either way, the final notification is
        /// raised through the main dispatcher so bindings observe it on the UI thread.
        /// </summary>
        protected async void InitializePosterBytes()
        {
            if (string.IsNullOrEmpty(Course.Poster))
            {
                this.PosterBytes = LoadImageHelper.LoadDefaultCoursePoster();
            }
            else
            {
                //发送请求去获取图片获取图片
                this.PosterBytes = await TrainingManager.GetCoursePosterAsync(Course.Poster);
            }

            AppManager.Instance.GetManager<IPlatformManager>().MainDispatcher.Invoke(() =>
              {
                  OnPropertyChanged(() => PosterBytes);//发送属性改变通知
              }
            );
        }

        /// <summary>
        /// Removes the handler added in the constructor so the training manager stops calling into
        /// a disposed view model.
        /// </summary>
        protected override void DoDispose()
        {
            if (TrainingManager != null)
            {
                TrainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            }

            base.DoDispose();
        }
    }
}
