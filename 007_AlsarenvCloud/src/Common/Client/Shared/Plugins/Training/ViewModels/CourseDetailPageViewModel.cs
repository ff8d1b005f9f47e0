/*
 * Backs a course detail page built from an existing course list item view model, whose course is
 * handed to the base class. Initialize picks which action buttons are visible from the item's
 * concrete type, its state and the course's apply state. The command handlers call TrainingManager
 * to delete, subscribe or unsubscribe, then adjust button visibility and usually request the page
 * close. CanEdit switches between the edit button set and the normal one. A fee course that is
 * unpaid and not signed up goes to a purchase page instead of subscribing.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class CourseDetailPageViewModel : AbstractCourseDetailPageViewModel, ICourseDetailPageViewModel
    {
        #region Fields

        /// <summary>
        /// Its runtime type (UsCourseViewModel or OtherCourseViewModel) selects the button layout
        /// in Initialize, and its State, StarTime and IsSignedUp feed the visibility rules.
        /// </summary>
        private readonly AbstractCourseViewModel _courseViewModel;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Set only in Initialize, from OtherCourseViewModel.IsSignedUp; for any other item type it
        /// stays false.
        /// </summary>
        private bool _isSignedUp;
        private byte[] _teacherAvatar;
        private string _teacherIntroduction;
        private bool _canEdit;
        #endregion

        #region Properties

        public byte[] TeacherAvatar
        {
            get => _teacherAvatar;
            set
            {
                // Arrays compare by reference here, so assigning a new array with identical bytes
                // still raises the change notification.
                if (_teacherAvatar == value) return;
                _teacherAvatar = value;
                OnPropertyChanged(nameof(TeacherAvatar));
            }
        }

        public string TeacherIntroduction
        {
            get => _teacherIntroduction;
            set
            {
                if (_teacherIntroduction == value) return;
                _teacherIntroduction = value;
                OnPropertyChanged(nameof(TeacherIntroduction));
            }
        }

        public bool CanEdit
        {
            get => _canEdit;
            set
            {
                // The guard means assigning the current value leaves the buttons untouched, so the
                // layout chosen by Initialize holds until CanEdit actually flips.
                if (_canEdit == value) return;
                _canEdit = value;
                // Editing shows Submit and CancelModify and hides Delete, Modify and Cancel;
                // leaving edit mode does the reverse.
                SubmitCommand.IsVisible = _canEdit;
                CancelModifyCommand.IsVisible = _canEdit;
                DeleteCommand.IsVisible = !_canEdit;
                ModifyCommand.IsVisible = !_canEdit;
                CancelCommand.IsVisible = !_canEdit;
                OnPropertyChanged(nameof(CanEdit));
            }
        }

        public bool IsFee => Course.CourseAvailability == CourseAvailability.Fee;

        public bool IsPaid
        {
            // Reads and writes go straight to Course, with no backing field on this class.
            get => Course.IsPaid;
            set
            {
                Course.IsPaid = value;
                this.OnPropertyChanged(() => IsPaid);
            }
        }

        public string CurrencySymbol
        {
            get
            {
                return Course.CurrencyType.GetCurrencySymbol();
            }
        }

        public CurrencyType CurrencyType
        {
            get => Course.CurrencyType;
            set
            {
                Course.CurrencyType = value;
                this.OnPropertyChanged(() => CurrencyType);
                // CurrencySymbol is derived from CurrencyType, so both notifications are raised
                // for the symbol to refresh.
                this.OnPropertyChanged(() => CurrencySymbol);
            }
        }

        public float Price
        {
            get => Course.Price;
            set
            {
                Course.Price = value;
                this.OnPropertyChanged(() => Price);
            }
        }

        public ButtonCommand SignedUpCommand { get; }
        public ButtonCommand CancelSignedUpCommand { get; }
        public ButtonCommand EnterCourseCommand { get; }
        public ButtonCommand CancelCommand { get; }
        public ButtonCommand DeleteCommand { get; }
        public ButtonCommand ModifyCommand { get; }
        public ButtonCommand CancelModifyCommand { get; }
        #endregion

        #region Constructors

        /// <summary>
        /// The base class receives courseViewModel.Course, and every Course reference below is that
        /// object.
        /// </summary>
        public CourseDetailPageViewModel(AbstractCourseViewModel courseViewModel) : base(courseViewModel.Course)
        {
            IsNew = false;
            _courseViewModel = courseViewModel;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            SignedUpCommand = new ButtonCommand(OnSignedUp, "SignUp");
            CancelSignedUpCommand = new ButtonCommand(OnCancelSignedUp, "CancelSignedUp");
            // Starts hidden; only Initialize, SetButtonState or a successful sign-up can reveal
            // it.
            EnterCourseCommand = new ButtonCommand(EnterCourse, "EnterCourse") { IsVisible = false };
            CancelModifyCommand = new ButtonCommand(OnCancelModify, "Cancel");
            DeleteCommand = new ButtonCommand(OnDelete, "DeleteCourse");
            ModifyCommand = new ButtonCommand(OnModify, "ModifyCourse");
            CancelCommand = new ButtonCommand(OnCancel, "Cancel");
            // Runs last because it reads and sets the visibility of the commands created above, so
            // they must already exist.
            Initialize();
        }
        #endregion

        #region Methods

        /// <summary>
        /// As an async void handler it catches its own exceptions and clears IsBusy in finally. The
        /// page closes only on Success; any other result leaves it open without a message.
        /// </summary>
        private async void OnDelete(object obj)
        {
            try
            {
                IsBusy = true;
                var success = await TrainingManager.DeleteCourseAsync(Course.Id);

                if (success == CourseResult.Success)
                {
                    OnClosedRequest();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete course error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnCancelModify(object obj)
        {
            CanEdit = false;
        }

        private void OnModify(object obj)
        {
            CanEdit = true;
        }

        private void OnCancel(object obj)
        {
            OnClosedRequest();
        }

        private void Initialize()
        {
            try
            {
                // Items of other types keep the "EnterCourse" label set in the constructor; a
                // UsCourseViewModel gets "StartCourse", or "ContinueCourse" once its state is
                // Started.
                if (_courseViewModel is UsCourseViewModel)
                {
                    EnterCourseCommand.Description = "StartCourse";
                    if (_courseViewModel.State == CourseState.Started)
                    {
                        EnterCourseCommand.Description = "ContinueCourse";
                    }
                }
                InitializeCourse(Course);
                TeacherIntroduction = Course.Teacher.Introduction;
                SetUserAvatar(Course.Teacher.SmallAvatar);
                // An ended or overdue course hides every button, including Submit. The early
                // return skips the type-specific branches below.
                if (_courseViewModel.State == CourseState.HasEnded || _courseViewModel.State == CourseState.Overdue)
                {
                    SignedUpCommand.IsVisible = false;
                    CancelSignedUpCommand.IsVisible = false;
                    SubmitCommand.IsVisible = false;
                    CancelModifyCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;
                    DeleteCommand.IsVisible = false;
                    ModifyCommand.IsVisible = false;
                    CancelCommand.IsVisible = false;
                    return;
                }
                // For a UsCourseViewModel, a Passed apply state leaves only Enter visible. Any
                // other apply state shows Delete, Modify and Cancel.
                if (_courseViewModel is UsCourseViewModel)
                {
                    SignedUpCommand.IsVisible = false;
                    CancelSignedUpCommand.IsVisible = false;
                    DeleteCommand.IsVisible = false;
                    ModifyCommand.IsVisible = false;
                    CancelCommand.IsVisible = false;

                    if (Course.ApplyState == ApplyState.Passed)
                    {
                        DeleteCommand.IsVisible = false;
                        ModifyCommand.IsVisible = false;
                        CancelCommand.IsVisible = false;
                        SubmitCommand.IsVisible = false;
                        CancelModifyCommand.IsVisible = false;
                        EnterCourseCommand.IsVisible = true;
                    }
                    else
                    {
                        DeleteCommand.IsVisible = true;
                        ModifyCommand.IsVisible = true;
                        CancelCommand.IsVisible = true;
                        SubmitCommand.IsVisible = false;
                        CancelModifyCommand.IsVisible = false;
                        EnterCourseCommand.IsVisible = false;
                    }
                }

                // Edit buttons are hidden first. SetButtonState then decides between sign-up and
                // cancel, and SetButtonFinialState can hide more of them once the start time has
                // passed.
                if (_courseViewModel is OtherCourseViewModel otherCourseViewModel)
                {
                    _isSignedUp = otherCourseViewModel.IsSignedUp;
                    SubmitCommand.IsVisible = false;
                    CancelModifyCommand.IsVisible = false;
                    DeleteCommand.IsVisible = false;
                    ModifyCommand.IsVisible = false;
                    CancelCommand.IsVisible = false;
                    SetButtonState(_isSignedUp);
                    SetButtonFinialState();
                }

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Initialize course detail page error {e}");
            }
        }

        /// <summary>
        /// Delegates to the list item's own command. The detail page closes only when the login
        /// source is PersonalComputer; on other sources it stays open.
        /// </summary>
        private void EnterCourse(object obj)
        {
            _courseViewModel.EnterCourseCommand.Execute(null);

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                OnClosedRequest();
            }
        }

        private async void OnSignedUp(object obj)
        {
            // An unpaid fee course with no sign-up closes this page and opens the purchase page
            // with the course and poster bytes; no subscribe call is made.
            if (IsFee && !IsPaid && !_courseViewModel.IsSignedUp)
            {
                OnClosedRequest();
                await _uiManager.ShowPageAsync<IBuyCourseViewModel>(new BuyCourseViewModel(Course, PosterBytes));
                return;
            }

            try
            {
                IsBusy = true;
                var result = await TrainingManager.SubscribeCourseAsync(Course.Id);
                if (result == CourseResult.Success)
                {
                    SetButtonState(true);
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    // Enter is revealed only off mobile, though the page is closed right after on
                    // any Success.
                    if (platformManager.LoginSource != LoginSource.MobileDevice)
                    {
                        EnterCourseCommand.IsVisible = true;
                    }

                    OnClosedRequest();
                }
                // DuplicatedName shows "UserHasSignedUp". Every other result, Success included,
                // shows the result's enum name as the hint key.
                if (result == CourseResult.DuplicatedName)
                {
                    _uiManager.ShowHintMessage("UserHasSignedUp");
                }
                else
                {
                    _uiManager.ShowHintMessage(result.ToString() ?? "");
                }
                // Re-applies the start-time rule after any non-throwing result, so it can hide the
                // buttons that SetButtonState just showed.
                SetButtonFinialState();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Sign up course {_courseViewModel.Id} error: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnCancelSignedUp(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await TrainingManager.UnSubscribeCourseAsync(Course.Id);
                // A hint is shown for every result. Buttons change and the page closes only on
                // Success.
                _uiManager.ShowHintMessage(result.ToString() ?? "");
                if (result == CourseResult.Success)
                {
                    SetButtonState(false);
                    OnClosedRequest();
                }
                SetButtonFinialState();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Cancel sign up course {_courseViewModel.Id} error: {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void SetUserAvatar(byte[] smallAvatar)
        {
            // A null or zero-length avatar falls back to the default user image, so the view
            // always has bytes to show.
            if (smallAvatar == null || smallAvatar.Length == 0)
                TeacherAvatar = LoadImageHelper.LoadDefaultUserAvatar();
            else TeacherAvatar = smallAvatar;
        }

        /// <summary>
        /// Sign-up and cancel visibility are opposites. An unpaid fee course labels sign-up
        /// "BuyNow", otherwise "SignUp". For a signed-up user, a start time less than or equal to
        /// 24 hours away swaps Cancel for Enter.
        /// </summary>
        private void SetButtonState(bool hasSignedUp)
        {
            SignedUpCommand.IsVisible = !hasSignedUp;
            if (SignedUpCommand.IsVisible)
            {
                SignedUpCommand.Description = IsFee && !IsPaid ? TranslateHelper.Translate("BuyNow") : TranslateHelper.Translate("SignUp");
            }
            
            CancelSignedUpCommand.IsVisible = hasSignedUp;
            // Example: a start 10 hours away gives 10h <= 24h, so Cancel hides and Enter shows. At
            // 30 hours away, Cancel stays. A start already in the past yields a negative span,
            // which also passes the check.
            if (hasSignedUp && (_courseViewModel.StarTime - DateTime.Now) <= TimeSpan.FromHours(24))
            {
                CancelSignedUpCommand.IsVisible = false;
                EnterCourseCommand.IsVisible = true;
            }
        }

        private void SetButtonFinialState()
        {
            // This rule reads Course.StarTime and Course.State, while SetButtonState reads the
            // list item's StarTime. After the start time, Cancel is always hidden, and SignUp is
            // hidden unless the state is Started or Scheduled.
            if (Course.StarTime < DateTime.Now)
            {
                if (Course.State != CourseState.Started && Course.State != CourseState.Scheduled)
                {
                    SignedUpCommand.IsVisible = false;
                }
                CancelSignedUpCommand.IsVisible = false;
            }
        }
        #endregion
    }
}
