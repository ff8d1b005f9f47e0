/*
 * Base for the registration tabs: it holds the account name, password, confirmation and
 * verification code the user types, and wires two commands whose work subclasses supply by
 * overriding SendVerifyCode and Register. Each command handler awaits that override, turns any
 * exception into ConnectFail, and writes the result to RegistStatus, which always shows it as a
 * hint. A successful registration hands the account name and password to the shared manager.
 * ProCheck gives subclasses a common validation of the typed fields, and CountDownSendButton with
 * CountDownTimer runs a retry countdown on the send button that RegisterPhoneOreEmailChanged can
 * cut short through a shared event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Log;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Shared.Common.ViewModels.RegisterAccount
{
    internal abstract class RegisterBaseViewModel : TabItemViewModel
    {
        protected readonly IRegisterAccountManager RegisterAccountManager;
        protected readonly IUIManager UIManager;
        private string _registStatus;
        private string _verifyCode;
        private string _accountName;
        private string _password;
        private string _confirmPassword;
        private string _sendButtonContent;
        private bool _sendVerifyCodeEnable;
        /// <summary>
        /// Signals the countdown loop to stop; reset when a countdown starts, set when it runs out
        /// or when the phone or email changes.
        /// </summary>
        private readonly ManualResetEvent _closeEvent = new ManualResetEvent(false);
        private bool _isForeign;
        /// <summary>
        /// Used as the can-execute check of SendVerifyCommand.
        /// </summary>
        protected abstract bool CanSendVerifyCommanExecuted(object arg);
        public bool IsForeign
        {
            get => _isForeign;
            set
            {
                if (_isForeign == value)
                {
                    return;
                }

                _isForeign = value;
            }
        }

        public string VerifyCode
        {
            get
            {
                return _verifyCode;
            }

            set
            {
                if (_verifyCode != value)
                {
                    _verifyCode = value;
                    OnPropertyChanged("VerifyCode");
                    // Each typed field calls this hook after notifying, letting subclasses
                    // re-evaluate whether SubmitCommand is enabled.
                    OnSubmitCommandIsEnable();
                }
            }
        }

        /// <summary>
        /// Placeholder key depends on whether the client runs as the all-in-one version, the same
        /// flag that turns on the stricter password pattern in ProCheck.
        /// </summary>
        public string PasswordPlaceHolder => AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion
            ? TranslateHelper.Translate("SetPassword2")
            : TranslateHelper.Translate("SetPassword");

        public string AccountName
        {
            get
            {
                return _accountName;
            }

            set
            {
                if (_accountName != value)
                {
                    _accountName = value;
                    OnPropertyChanged("AccountName");
                    OnSubmitCommandIsEnable();
                }
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                    OnSubmitCommandIsEnable();
                }
            }
        }

        public string ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }

            set
            {
                if (_confirmPassword != value)
                {
                    _confirmPassword = value;
                    OnPropertyChanged("ConfirmPassword");
                    OnSubmitCommandIsEnable();
                }
            }
        }

        public bool SendVerifyCodeEnable
        {
            get => _sendVerifyCodeEnable;
            set
            {
                if (_sendVerifyCodeEnable == value)
                {
                    return;
                }

                _sendVerifyCodeEnable = value;
                // Keeps the command's own enabled state in step with this bindable flag.
                SendVerifyCommand.IsEnabled = value;
                OnPropertyChanged("SendVerifyCodeEnable");
            }
        }

        public string RegistStatus
        {
            get
            {
                return _registStatus;
            }

            set
            {
                if (_registStatus != value)
                {
                    _registStatus = value;
                    OnPropertyChanged("RegistStatus");
                }

                // Runs outside the equality check, so the hint is shown again even when the same
                // status repeats, e.g. two failed sends in a row.
                UIManager.ShowHintMessage(_registStatus);
            }
        }

        public ButtonCommand SendVerifyCommand { get; }

        public ButtonCommand SubmitCommand { get; }

        public string SendButtonContent
        {
            get
            {
                return _sendButtonContent;
            }

            set
            {
                if (_sendButtonContent != value)
                {
                    _sendButtonContent = value;
                    OnPropertyChanged("SendButtonContent");
                }
            }
        }

        protected RegisterBaseViewModel() : base(string.Empty)
        {
            UIManager = AppManager.Instance.GetManager<IUIManager>();
            RegisterAccountManager = AppManager.Instance.GetManager<IRegisterAccountManager>();
            SendVerifyCommand = new ButtonCommand(OnSendVerifyCode, string.Empty, CanSendVerifyCommanExecuted);
            // Button starts with the translated GetVerifyCode text until a countdown rewrites it.
            SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
            // Submit stays disabled until a subclass's OnSubmitCommandIsEnable turns it on.
            SubmitCommand = new ButtonCommand(OnRegisterAccount, "", null)
            {
                IsEnabled = false,
                Description = "Register"
            };
        }

        private async void OnRegisterAccount(object o)
        {
            // Defaults to ConnectFail so a thrown exception is still reported to the user as that
            // status.
            var status = RegistAccountStatus.ConnectFail;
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
                // In finally so the status hint appears whatever happened; only RegistSuccessful
                // goes on to notify the manager.
                RegistStatus = status.ToString();
                if (status == RegistAccountStatus.RegistSuccessful)
                {
                    ExecuteAfterRegistSuccess();
                }
            }
        }

        private async void OnSendVerifyCode(object o)
        {
            var status = RegistAccountStatus.ConnectFail;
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
            // Setting the event ends a running countdown early; CountDownTimer then returns a
            // non-zero value, so CountDownSendButton does not re-enable the command itself, and
            // the button text is reset here instead.
            _closeEvent.Set();
            SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
        }

        protected async void CountDownSendButton(int interval = 60)
        {
            // Disables sending and re-arms the stop event before starting the timer, so a signal
            // left from an earlier stop does not end this countdown at once.
            SendVerifyCommand.IsEnabled = false;
            _closeEvent.Reset();
            var liveTime = await CountDownTimer(interval);
            // Only a countdown that ran out re-enables sending; one stopped early returns the
            // remaining seconds.
            if (liveTime == 0)
            {
                SendVerifyCommand.IsEnabled = true;
                SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
            }
        }

        private Task<int> CountDownTimer(int interval)
        {
            return Task.Run(() =>
            {
                // Each one-second timeout is one tick. Example with interval 60: ticks show 59
                // down to 0, the next tick finds 0 and sets the event, and the loop exits
                // returning 0 after about 61 seconds.
                while (!_closeEvent.WaitOne(TimeSpan.FromSeconds(1)))
                {
                    if (interval > 0)
                    {
                        interval--;
                        // RetryAfterSeconds is used as a format string with the remaining seconds
                        // as its argument.
                        SendButtonContent = string.Format(TranslateHelper.Translate("RetryAfterSeconds"), interval);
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
            return await new Task<RegistAccountStatus>((() => RegistAccountStatus.ConnectFail));
        }

        protected virtual async Task<RegistAccountStatus> Register()
        {
            return await new Task<RegistAccountStatus>((() => RegistAccountStatus.ConnectFail));
        }

        private void ExecuteAfterRegistSuccess()
        {
            // The page view model listens to the manager's RegisterSuccessful event and closes the
            // modal on it.
            RegisterAccountManager.OnRegisterSuccessful(new CurrentRegisterAccount(AccountName, Password));
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned: empty account, account
        /// over 20 characters, empty password, invalid password, mismatched confirmation; only when
        /// all pass does it return RegistInfoIsAvailabe.
        /// </summary>
        protected RegistAccountStatus ProCheck()
        {
            if (string.IsNullOrWhiteSpace(_accountName))
            {
                return RegistAccountStatus.AccountIsEmpty;
            }

            const int accountMaxLength = 20;
            if (_accountName.Length > accountMaxLength)
            {
                return RegistAccountStatus.AccountLengthExceedsLimit;
            }

            if (string.IsNullOrWhiteSpace(_password))
            {
                return RegistAccountStatus.PasswordIsEmpty;
            }

            // Pattern requires 6 to 20 letters or digits, not all digits and not all letters:
            // abc123 matches, 123456 and abcdef do not.
            var reg = new System.Text.RegularExpressions.Regex("^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");
            bool isValidPassword = false;
            if (Password != null)
            {
                // True when the password does not match the pattern, and only in the all-in-one
                // version; elsewhere only the 6 to 20 length check below applies, so 123456 passes
                // there.
                isValidPassword = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion && !reg.IsMatch(Password);
            }
            if (_password.Length < 6
                || _password.Length > 20 || isValidPassword)
            {
                return RegistAccountStatus.PasswordIsInvalid;
            }

            // Plain string equality, so a null confirmation never matches a non-empty password.
            if (_password != _confirmPassword)
            {
                return RegistAccountStatus.ConfirmPasswordNotMatch;
            }
            return RegistAccountStatus.RegistInfoIsAvailabe;
        }

        /// <summary>
        /// Hook called after each typed field changes; the base does nothing.
        /// </summary>
        protected virtual void OnSubmitCommandIsEnable()
        {
        }

        protected virtual void OnSendVerifyCodeEnableChange()
        {
        }

        protected void Clear()
        {
            // Each assignment goes through its setter, so every cleared field raises its
            // notification and calls OnSubmitCommandIsEnable.
            VerifyCode = string.Empty;
            AccountName = string.Empty;
            Password = string.Empty;
            ConfirmPassword = string.Empty;
        }
    }
}
