/*
 * Shared base for the account-registration tabs. The class holds the account name, password,
 * confirmation and verify code, the send and submit commands, and commands that open the usage
 * protocol and privacy policy pages. The input setters call OnSubmitCommandIsEnable so that
 * subclasses can enable SubmitCommand, and SendVerifyCodeEnable also drives
 * SendVerifyCommand.IsEnabled. Submitting requires the privacy-policy box first, then awaits the
 * subclass Register and publishes the result through RegistStatus, which also shows it as a hint;
 * on RegisterSuccess it hands the name and password to RegisterAccountManager. Sending a code
 * follows the same pattern, and a one-second countdown keeps the send button disabled.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RegisterAccount
{
    public abstract class RegisterBaseViewModel : TabItemViewModel
    {
        #region Property

        private string _verifyCode;

        public bool IsForeign {
            get { return _isForeign; }
            set {
                if (_isForeign == value) return;
                this._isForeign = value;
            }
        }

        public string VerifyCode
        {
            get => _verifyCode;
            set
            {
                if (_verifyCode == value)
                    return;
                _verifyCode = value;
                OnPropertyChanged(nameof(VerifyCode));
                OnSubmitCommandIsEnable();
            }
        }

        /// <summary>
        /// Translated again on every read, so it follows TranslateHelper's current language.
        /// </summary>
        public string PasswordPlaceHolder
        {
            get { return TranslateHelper.Translate("SetPassword"); }
        }

        private string _accountName;
        private string _password;
        private string _confirmPassword;

        public string AccountName
        {
            get => _accountName;
            set
            {
                if (_accountName == value)
                    return;
                _accountName = value;
                OnPropertyChanged(nameof(AccountName));
                OnSubmitCommandIsEnable();
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (_password == value)
                    return;
                _password = value;
                OnPropertyChanged(nameof(Password));
                OnSubmitCommandIsEnable();
            }
        }

        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                if (_confirmPassword == value)
                    return;
                _confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
                OnSubmitCommandIsEnable();
            }
        }
        private bool _sendVerifyCodeEnable;
        public bool SendVerifyCodeEnable
        {
            get => _sendVerifyCodeEnable;
            set
            {
                if (_sendVerifyCodeEnable == value)
                    return;
                _sendVerifyCodeEnable = value;
                // Keeps SendVerifyCommand in step with the flag. CountDownSendButton writes
                // SendVerifyCommand.IsEnabled directly, so during a countdown the command can be
                // disabled while this flag stays true.
                SendVerifyCommand.IsEnabled = value;
                OnPropertyChanged(nameof(SendVerifyCodeEnable));
            }
        }

        private string _registStatus;

        public string RegistStatus
        {
            get => _registStatus;
            set
            {
                if (_registStatus != value)
                {
                    _registStatus = value;

                    OnPropertyChanged(nameof(RegistStatus));
                }
                // Runs outside the change check, so assigning the same status again still shows
                // the hint; for example, two failed attempts in a row both display it.
                UIManager.ShowHintMessage(_registStatus);
            }
        }

        private bool _isAgreePrivacyPolicyChecked;

        public bool IsAgreePrivacyPolicyChecked
        {
            get => _isAgreePrivacyPolicyChecked;

            set
            {
                if (_isAgreePrivacyPolicyChecked != value)
                {
                    _isAgreePrivacyPolicyChecked = value;
                    OnPropertyChanged<bool>(() => IsAgreePrivacyPolicyChecked);

                    // Raised only on an actual change, and it carries the new value.
                    IsAgreePrivacyPolicyChanged?.Invoke(this, IsAgreePrivacyPolicyChecked);
                }
            }
        }

        /// <summary>
        /// True only when CurrentLanguage is exactly the string Chinese, and evaluated on each
        /// read.
        /// </summary>
        public bool IsChinese => TranslateHelper.CurrentLanguage == "Chinese";

        public ButtonCommand SendVerifyCommand { get; }

        public ButtonCommand SubmitCommand { get; }

        public ButtonCommand ViewUsageProtocolCommand { get; set; }

        public ButtonCommand ViewPrivacyPolicyCommand { get; set; }

        public event EventHandler<bool> IsAgreePrivacyPolicyChanged;
        #endregion

        protected readonly IRegisterAccountManager RegisterAccountManager;
        protected readonly IUIManager UIManager;
        protected readonly IPlatformManager PlatformManager;

        /// <summary>
        /// Ends CountDownTimer's loop when set. It is reset at each countdown start and set by the
        /// timer at zero or by RegisterPhoneOreEmailChanged.
        /// </summary>
        private readonly ManualResetEvent _closeEvent = new ManualResetEvent(false);

        /// <summary>
        /// The managers are looked up once from the AppManager singleton; SubmitCommand starts
        /// disabled until a subclass enables it.
        /// </summary>
        protected RegisterBaseViewModel() : base(string.Empty)
        {
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            RegisterAccountManager = AppManager.Instance.GetManager<IRegisterAccountManager>();
            SendVerifyCommand = new ButtonCommand(OnSendVerifyCode, string.Empty, CanSendVerifyCommanExecuted);

            SendButtonContent = TranslateHelper.Translate("GetVerifyCode");

            SubmitCommand = new ButtonCommand(OnRegisterAccount, "")
            {
                IsEnabled = false,
                Description = "Register"
            };

            ViewUsageProtocolCommand = new ButtonCommand(OnViewUsageProtocol, "");

            ViewPrivacyPolicyCommand = new ButtonCommand(OnViewPrivacyPolicy, "");
        }

        protected abstract bool CanSendVerifyCommanExecuted(object arg);

        private async void OnRegisterAccount(object o)
        {
            // Checked before any request, so without the agreement nothing is sent and
            // RegistStatus is left unchanged.
            if (!IsAgreePrivacyPolicyChecked)
            {
                UIManager.ShowHintMessage("HintOfAgreePrivacyPolicy");
                return;
            }

            // If Register throws, SendOk is what gets published, because the assignment below
            // never happens.
            var status = RegistAccountStatus.SendOk;
            try
            {
                status = await Register();
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"OnRegisterAccount error:{exception}");
            }
            finally
            {
                // Set before the success branch, so the hint is shown before OnRegisterSuccessful
                // runs.
                RegistStatus = status.ToString();
                switch (status)
                {
                    case RegistAccountStatus.RegisterSuccess:
                        ExecuteAfterRegistSuccess();
                        break;
                }
            }
        }

        private async void OnSendVerifyCode(object o)
        {
            // If SendVerifyCode throws, SendVerifyCodeFailed is what gets reported.
            var status = RegistAccountStatus.SendVerifyCodeFailed;
            try
            {
                status = await SendVerifyCode();
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"OnSendVerifyCode error:{exception}");
            }
            finally
            {
                RegistStatus = status.ToString();
            }
        }

        protected void RegisterPhoneOreEmailChanged()
        {
            // Setting the event ends a running countdown at its next one-second check.
            // CountDownTimer then returns the nonzero remainder, so CountDownSendButton skips
            // re-enabling SendVerifyCommand, and the label is reset here instead.
            _closeEvent.Set();
            SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
        }
        protected async void CountDownSendButton(int interval = 60)
        {
            // Writes the command directly rather than through SendVerifyCodeEnable, so that flag
            // keeps its previous value.
            SendVerifyCommand.IsEnabled = false;
            _closeEvent.Reset();
            // A nonzero result means RegisterPhoneOreEmailChanged stopped the countdown, and the
            // command stays disabled.
            int remainSecond = await CountDownTimer(interval);
            if (remainSecond == 0)
            {
                SendVerifyCommand.IsEnabled = true;
                SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
            }
        }

        private Task<int> CountDownTimer(int interval)
        {
            // Ticks once per second on a thread-pool thread. With an interval of 3, the label
            // shows 2, 1 and 0, the fourth tick sets the event, and 0 is returned. If the event is
            // set from outside at 40 seconds left, 40 is returned.
            return Task.Run(() =>
            {
                while (!_closeEvent.WaitOne(TimeSpan.FromSeconds(1)))
                {
                    if (interval > 0)
                    {
                        SendButtonContent = string.Format(TranslateHelper.Translate("RetryAfterSeconds"), --interval);
                    }
                    else
                    {
                        _closeEvent.Set();
                    }
                }
                return interval;
            });
        }

        protected virtual async Task<RegistAccountStatus> SendVerifyCode()
        {
            return await new Task<RegistAccountStatus>(() =>
            {
                return RegistAccountStatus.SendOk;
            });
        }

        protected virtual async Task<RegistAccountStatus> Register()
        {
            return await new Task<RegistAccountStatus>(() =>
            {
                return RegistAccountStatus.SendOk;
            });
        }

        private void ExecuteAfterRegistSuccess()
        {
            // Passes the current AccountName and Password, so they must still hold the submitted
            // values when registration succeeds.
            RegisterAccountManager.OnRegisterSuccessful(new CurrentRegisterAccount(AccountName, Password));
        }

        /// <summary>
        /// 判断数据格式
        /// </summary>
        /// <returns> true/false</returns>
        protected RegistAccountStatus ProCheck()
        {
            // Returns the first failing rule in order: empty name, name over 20 characters
            // (UserNameTooLong, so 21 characters fail), empty password, format, then confirmation
            // match; CheckOk is returned only when all pass.
            if (string.IsNullOrWhiteSpace(_accountName))
                return RegistAccountStatus.UserNameInvalid;

            if (_accountName.Length > 20)
                return RegistAccountStatus.UserNameTooLong;

            if (string.IsNullOrWhiteSpace(_password))
                return RegistAccountStatus.PasswordInvalid;

            // Accepts 6 to 20 ASCII letters and digits that are neither all digits nor all
            // letters: pass1234 passes, while 12345678 and password both give PasswordFormatError,
            // and symbols or non-ASCII characters also fail.
            var regex = new Regex(@"^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");

            bool matchResult = false;
            if (Password != null)
            {
                matchResult = !regex.IsMatch(Password);
            }

            if (Password.Length < 6 || Password.Length > 20 || matchResult)
                return RegistAccountStatus.PasswordFormatError;

            // Compared only after the format passes, so a malformed password that also differs
            // from the confirmation reports PasswordFormatError.
            if (_password != _confirmPassword)
            {
                return RegistAccountStatus.PasswordNotSame;
            }

            return RegistAccountStatus.CheckOk;
        }

        protected virtual void OnSubmitCommandIsEnable()
        {
        }
        protected virtual void OnSendVerifyCodeEnableChange()
        {

        }

        protected void Clear()
        {
            // Going through the setters raises notifications and calls OnSubmitCommandIsEnable for
            // each field that actually changes.
            VerifyCode = string.Empty;
            AccountName = string.Empty;
            Password = string.Empty;
            ConfirmPassword = string.Empty;
        }

        private string _sendButtonContent;

        public string SendButtonContent
        {
            get => _sendButtonContent;
            set
            {
                if (_sendButtonContent != value)
                {
                    _sendButtonContent = value;
                    OnPropertyChanged(nameof(SendButtonContent));
                }
            }
        }

        /// <summary>
        /// One document page instance, created on first use, is shared by both document commands.
        /// </summary>
        private UserDocumentPageViewModel _userDocumentPageViewModel;
        private bool _isForeign;

        /// <summary>
        /// 使用协议
        /// </summary>
        /// <param name="obj"></param>
        private async void OnViewUsageProtocol(object obj)
        {
            // Created hidden, so that the first request shows it.
            _userDocumentPageViewModel ??= new UserDocumentPageViewModel() { IsVisible = false };

            _userDocumentPageViewModel.DocumentType = UserDocumentTypeEnum.UsageProtocol;

            // The page is shown only while it is not visible; if it is already open, only its
            // DocumentType is switched and no second page is opened.
            if (!_userDocumentPageViewModel.IsVisible)
             await   UIManager.ShowPageAsync<IUserDocumentPageViewModel>(_userDocumentPageViewModel);
        }

        /// <summary>
        /// 隐私政策
        /// </summary>
        /// <param name="obj"></param>
        private async void OnViewPrivacyPolicy(object obj)
        {
            _userDocumentPageViewModel ??= new UserDocumentPageViewModel() { IsVisible = false };

            // Switches the shared page to the privacy policy before the visibility check, so an
            // open page changes document instead of opening another.
            _userDocumentPageViewModel.DocumentType = UserDocumentTypeEnum.PrivacyPolicy;

            if (!_userDocumentPageViewModel.IsVisible)
             await   UIManager.ShowPageAsync<IUserDocumentPageViewModel>(_userDocumentPageViewModel);
        }
    }
}
