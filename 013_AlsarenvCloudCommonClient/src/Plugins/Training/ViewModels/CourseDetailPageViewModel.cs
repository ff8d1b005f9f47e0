/*
 * Drives a course's detail page: it shows teacher, price and payment data and runs the sign-up,
 * cancel and enter actions. It wraps an AbstractCourseViewModel and passes that view model's
 * Course to the base class, and the IsPaid, CurrencyType and Price properties read and write
 * straight through to that Course object. The constructor creates three commands, with enter
 * hidden, then Initialize sets the teacher data and button visibility. Sign-up and cancel call the
 * training manager, then apply SetButtonState and SetButtonFinialState in that order, since the
 * second only hides buttons the first may have shown. Successful actions request that the page
 * close.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Infrastructures.OrderForms;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// 课堂详情页面视图模型
    /// </summary>
    public class CourseDetailPageViewModel : AbstractCourseDetailPageViewModel, ICourseDetailPageViewModel
    {
        private readonly AbstractCourseViewModel _courseViewModel;
        private readonly IUIManager _uiManager;
        private bool _isSignedUp;
        private byte[] _teacherAvatar;
        private string _teacherIntroduction;
        private string _credentialCode;

        /// <summary>
        /// 教师头像
        /// </summary>
        public byte[] TeacherAvatar
        {
            get
            {
                return this._teacherAvatar;
            }
            set
            {
                // This compares references, so assigning a new array with the same bytes still
                // raises a notification.
                if (this._teacherAvatar == value)
                {
                    return;
                }
                this._teacherAvatar = value;
                this.OnPropertyChanged("TeacherAvatar");
            }
        }

        /// <summary>
        /// 教师介绍
        /// </summary>
        public string TeacherIntroduction
        {
            get
            {
                return this._teacherIntroduction;
            }
            set
            {
                if (this._teacherIntroduction == value)
                {
                    return;
                }
                this._teacherIntroduction = value;
                this.OnPropertyChanged("TeacherIntroduction");
            }
        }

        /// <summary>
        /// 是否收费
        /// </summary>
        public bool IsFee => Course.CourseAvailability == CourseAvailability.Fee;

        /// <summary>
        /// 是否已经付费
        /// </summary>
        public bool IsPaid
        {
            get
            {
                return Course.IsPaid;
            }
            set
            {
                // Writes through to the shared Course object and always notifies, even when the
                // value is unchanged.
                Course.IsPaid = value;
                OnPropertyChanged(() => IsPaid);
            }
        }

        /// <summary>
        /// 货币符号
        /// </summary>
        public string CurrencySymbol => Course.CurrencyType.GetCurrencySymbol();

        /// <summary>
        /// 货币类型
        /// </summary>
        public CurrencyType CurrencyType
        {
            get
            {
                return Course.CurrencyType;
            }
            set
            {
                Course.CurrencyType = value;
                // CurrencySymbol is derived from the currency type, so both names are raised to
                // refresh the symbol shown.
                OnPropertyChanged(() => CurrencyType);
                OnPropertyChanged(() => CurrencySymbol);
            }
        }

        /// <summary>
        /// 价格
        /// </summary>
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

        /// <summary>
        /// 家长端入班码
        /// </summary>
        public string CredentialCode
        {
            get
            {
                return this._credentialCode;
            }

            set
            {
                this._credentialCode = value;
                OnPropertyChanged(() => CredentialCode);
            }
        }

        /// <summary>
        /// 是否为家长端邀请课堂
        /// </summary>
        public bool IsInvitationCourse
        {
            get
            {
                // True only for an invitation course that has a credential code, whose view model
                // is an OtherCourseViewModel that is not yet signed up; any other case returns
                // false.
                if (this._courseViewModel.CourseAvailability == CourseAvailability.Invitation &&
                    !string.IsNullOrEmpty(this._courseViewModel.CredentialCode))
                {
                    if (this._courseViewModel is OtherCourseViewModel otherCourseViewModel)
                    {
                        return !otherCourseViewModel.IsSignedUp;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 已经报名命令
        /// </summary>
        public ButtonCommand SignedUpCommand { get; }

        /// <summary>
        /// 取消报名命令
        /// </summary>
        public ButtonCommand CancelSignedUpCommand { get;}

        /// <summary>
        /// 进入课堂命令
        /// </summary>
        public ButtonCommand EnterCourseCommand { get; }

        public CourseDetailPageViewModel(AbstractCourseViewModel courseViewModel) : base(courseViewModel.Course)
        {
            this._courseViewModel = courseViewModel;

            this._uiManager = AppManager.Instance.GetManager<IUIManager>();

            this.SignedUpCommand = new ButtonCommand(OnSignedUp,
                "SignUp");
            this.CancelSignedUpCommand = new ButtonCommand(OnCancelSignedUp,
                "CancelSignedUp");
            // Hidden at first; SetButtonState or a successful sign-up makes it visible.
            this.EnterCourseCommand = new ButtonCommand(EnterCourse, "EnterCourse")
            {
                IsVisible = false
            };
            this.Initialize();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Initialize()
        {
            try
            {
                this.InitializeCourse(this.Course);
                // A null Teacher throws here; the catch logs it and skips the button setup, so the
                // commands keep their constructor visibility.
                this.TeacherIntroduction = this.Course.Teacher.Introduction;
                this.SetUserAvatar(this.Course.Teacher.SmallAvatar);

                // Finished or cancelled courses hide all three buttons; otherwise only an
                // OtherCourseViewModel adjusts them, and other view model types keep the
                // constructor visibility.
                if (this._courseViewModel.State == CourseState.Finish ||
                    this._courseViewModel.State == CourseState.Cancelled)
                {
                    this.SignedUpCommand.IsVisible = false;
                    this.CancelSignedUpCommand.IsVisible = false;
                    this.EnterCourseCommand.IsVisible = false;
                }
                else if (this._courseViewModel is OtherCourseViewModel otherCourseViewModel)
                {
                    this._isSignedUp = otherCourseViewModel.IsSignedUp;
                    this.SetButtonState(this._isSignedUp);
                    SetButtonFinialState();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Initialize course detail page error {ex}");
            }
        }

        /// <summary>
        /// 进入课堂
        /// </summary>
        private void EnterCourse(object obj)
        {
            // Delegates to the wrapped course view model's own command; this page closes
            // afterwards only for a Native login source.
            this._courseViewModel.EnterCourseCommand.Execute(null);

            if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource == LoginSource.Native)
            {
                OnClosedRequest();
            }
        }

        /// <summary>
        /// 群组报名课堂
        /// </summary>
        /// <param name="obj"></param>
        private async void OnSignedUp(object obj)
        {
            // An unpaid fee course the user has not joined goes to the purchase page instead of
            // subscribing; this page closes first and the method returns before any server call.
            if (IsFee && !IsPaid && !this._courseViewModel.IsSignedUp)
            {
                OnClosedRequest();

                await this._uiManager.ShowPageAsync<IBuyCourseViewModel>(new BuyCourseViewModel(Course, PosterBytes), false, true);
                return;
            }

            // For an invitation course with a code, the code the user entered must equal it
            // exactly under ordinal, case-sensitive string comparison, so "ab" against "AB" is
            // rejected.
            if (this._courseViewModel.CourseAvailability == CourseAvailability.Invitation && !string.IsNullOrEmpty(this._courseViewModel.CredentialCode))
            {
                if (this.CredentialCode != this._courseViewModel.CredentialCode)
                {
                    this._uiManager.ShowHintMessage("WrongCredentialCode");
                    return;
                }
            }

            try
            {
                this.IsBusy = true;
                var courseResult = await this.TrainingManager.SubscribeCourseAsync(this.Course.Id);

                // On success the buttons switch to the signed-up state, enter is shown unless the
                // login source is AuditorFollow, and a page close is requested.
                if (courseResult == CourseResult.Success)
                {
                    this.SetButtonState(true);
                    if (AppManager.Instance.GetManager<IPlatformManager>().LoginSource != LoginSource.AuditorFollow)
                    {
                        this.EnterCourseCommand.IsVisible = true;
                    }
                    this.OnClosedRequest();
                }

                // Every result except DuplicatedName, Success included, is shown with its enum
                // name as the hint key.
                if (courseResult == CourseResult.DuplicatedName)
                {
                    this._uiManager.ShowHintMessage("UserHasSignedUp");
                }
                else
                {
                    this._uiManager.ShowHintMessage(courseResult.ToString());
                }

                // Applied for every result, so a course whose start time has passed still loses
                // the buttons that SetButtonFinialState hides.
                SetButtonFinialState();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Sign up course {this._courseViewModel.Id} error: {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// 取消报名
        /// </summary>
        /// <param name="obj"></param>
        private async void OnCancelSignedUp(object obj)
        {
            try
            {
                this.IsBusy = true;
                var courseResult = await this.TrainingManager.UnSubscribeCourseAsync(this.Course.Id);
                // The hint is shown for every result, keyed by its enum name, before the success
                // check.
                this._uiManager.ShowHintMessage(courseResult.ToString());

                if (courseResult == CourseResult.Success)
                {
                    this.SetButtonState(false);
                    this.OnClosedRequest();
                }

                SetButtonFinialState();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel sign up course {this._courseViewModel.Id} error: {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// 设置用户头像
        /// </summary>
        /// <param name="smallAvatar"></param>
        private void SetUserAvatar(byte[] smallAvatar)
        {
            // A null or empty avatar falls back to the default user avatar.
            if (smallAvatar == null || smallAvatar.Length == 0)
            {
                TeacherAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                return;
            }

            TeacherAvatar = smallAvatar;
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        /// <param name="hasSignedUp"></param>
        private void SetButtonState(bool hasSignedUp)
        {
            // The sign-up button shows only when not signed up, and its text is BuyNow for an
            // unpaid fee course and SignUp otherwise.
            this.SignedUpCommand.IsVisible = !hasSignedUp;
            if (this.SignedUpCommand.IsVisible)
            {
                this.SignedUpCommand.Description = IsFee && !IsPaid ? TranslateHelper.Translate("BuyNow") : TranslateHelper.Translate("SignUp");
            }

           
            this.CancelSignedUpCommand.IsVisible = hasSignedUp;

            if (hasSignedUp)
            {
                // For example, a signed-up course starting in 10 hours hides cancel and shows
                // enter, while a Scheduled one 30 hours away keeps cancel. A start time already
                // past gives a negative span, which is also at most 24 hours.
                if (this.Course.State == CourseState.InClass ||
                    this.Course.State == CourseState.Paused ||
                    this._courseViewModel.StarTime - DateTime.Now <= TimeSpan.FromHours(24))
                {
                    this.CancelSignedUpCommand.IsVisible = false;
                    this.EnterCourseCommand.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Only hides buttons. Once Course.StarTime is past, cancel is always hidden and sign-up is
        /// hidden unless the state is InClass or Scheduled.
        /// </summary>
        private void SetButtonFinialState()
        {
            if (this.Course.StarTime < DateTime.Now)
            {
                if (this.Course.State != CourseState.InClass &&
                                    this.Course.State != CourseState.Scheduled)
                {
                    this.SignedUpCommand.IsVisible = false;
                }
                this.CancelSignedUpCommand.IsVisible = false;
            }
        }
    }
}
