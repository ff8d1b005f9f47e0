/*
 * Shared state and behaviour for the recover-password tabs. The class holds the verify code, the
 * new password and its confirmation, the status text shown to the user, and the send and submit
 * commands wired to subclass hooks. The input setters call OnSubmitCommandIsEnable so that
 * subclasses can enable SubmitCommand once every input is filled. Both command handlers await the
 * subclass SendVerifyCode or RecoverPassword, log exceptions, and always publish the resulting
 * status name in RecoverStatus. CountDownSendButton disables sending and counts down on a
 * background thread, with _closeEvent ending the loop.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels.RecoverPassword
{
    public abstract class RecoverPasswordBaseViewModel : TabItemViewModel
    {
        #region Property

        private string _verifyCode;
        private string _password;
        private string _confirmPassword;
        private string _recoverStatus;
        /// <summary>
        /// Fetched once from AppManager in the constructor and used by subclasses for server
        /// requests and by ExecuteAfterRecoverPasswordSuccess.
        /// </summary>
        protected readonly IRegisterAccountManager RegisterAccountManager;

        public bool IsForeign {
            get { return _isForeign; }
            set {
                if (_isForeign == value) return;
                this._isForeign = value;
                OnPropertyChanged<bool>(() => IsForeign);
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged<string>(() => Password);
                    OnSubmitCommandIsEnable();
                }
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

        public string VerifyCode
        {
            get => _verifyCode;
            set
            {
                if (_verifyCode != value)
                {
                    _verifyCode = value;
                    OnPropertyChanged<string>(() => VerifyCode);
                    OnSubmitCommandIsEnable();
                }
            }
        }

        /// <summary>
        /// Holds an enum member name as text, written by both command handlers after each attempt.
        /// </summary>
        public string RecoverStatus
        {
            get => _recoverStatus;

            set
            {
                if (_recoverStatus != value)
                {
                    _recoverStatus = value;
                    OnPropertyChanged<string>(() => RecoverStatus);
                }
            }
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

        private bool _sendVerifyCodeEnable;
        private bool _isForeign;

        public bool SendVerifyCodeEnable
        {
            get => _sendVerifyCodeEnable;
            set
            {
                if (_sendVerifyCodeEnable != value)
                {
                    _sendVerifyCodeEnable = value;
                    OnPropertyChanged(nameof(SendVerifyCodeEnable));
                }
            }
        }

        public ButtonCommand SendVerifyCommand { get; }

        public ButtonCommand SubmitCommand { get; }

        #endregion


        /// <summary>
        /// Ends CountDownTimer's loop when set; CountDownSendButton resets it at each start, and
        /// the timer sets it itself once the count reaches zero.
        /// </summary>
        private readonly ManualResetEvent _closeEvent = new ManualResetEvent(false);

        protected RecoverPasswordBaseViewModel() : base(string.Empty)
        {
            RegisterAccountManager = AppManager.Instance.GetManager<IRegisterAccountManager>();
            // The CanExecute test is supplied by the subclass override of
            // CanSendVerifyCommanExecuted.
            SendVerifyCommand = new ButtonCommand(OnSendVerifyCode, string.Empty, CanSendVerifyCommanExecuted);

            SendButtonContent = TranslateHelper.Translate("GetVerifyCode");

            // Submit starts disabled; only a subclass OnSubmitCommandIsEnable turns it on.
            SubmitCommand = new ButtonCommand(OnRecoverPassword, "")
            {
                IsEnabled = false,
                Description = "Commit"
            };
        }

        protected abstract bool CanSendVerifyCommanExecuted(object arg);

        protected virtual void OnSubmitCommandIsEnable()
        {

        }

        protected virtual void OnSendVerifyCodeEnableChange()
        {

        }

        private async void OnSendVerifyCode(object o)
        {
            // Failed is what gets published if SendVerifyCode throws.
            var status = RecoverPasswordStatus.Failed;
            try
            {
                status = await this.SendVerifyCode();
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"OnSendVerifyCode error:{exception}");
            }
            finally
            {
                // The status is published as its enum name, except PasswordIsInvalid, which is
                // shown as NewPasswordFormatError.
                RecoverStatus = status.ToString() == "PasswordIsInvalid" ? "NewPasswordFormatError" : status.ToString();
            }
        }

        private async void OnRecoverPassword(object o)
        {
            var status = RecoverPasswordStatus.Failed;
            try
            {
                status = await this.RecoverPassword();
                // Only Success notifies RegisterAccountManager; any other status, or an exception,
                // is only reported through RecoverStatus.
                if (status == RecoverPasswordStatus.Success)
                {
                    ExecuteAfterRecoverPasswordSuccess();
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"OnRegisterAccount error:{exception}");
            }
            finally
            {
                // Same mapping as in OnSendVerifyCode, so both paths report password format errors
                // as NewPasswordFormatError.
                RecoverStatus = status.ToString() == "PasswordIsInvalid" ? "NewPasswordFormatError" : status.ToString();
            }
        }

        protected virtual async Task<RecoverPasswordStatus> SendVerifyCode()
        {
            return await new Task<RecoverPasswordStatus>(() =>
            {
                return RecoverPasswordStatus.Failed;
            });
        }

        protected virtual async Task<RecoverPasswordStatus> RecoverPassword()
        {
            return await new Task<RecoverPasswordStatus>(() =>
            {
                return RecoverPasswordStatus.Failed;
            });
        }

        /// <summary>
        /// Being async void, this returns to the caller at the first await, and re-enabling happens
        /// later, when the timer task completes.
        /// </summary>
        protected async void CountDownSendButton(int interval = 60)
        {
            SendVerifyCommand.IsEnabled = false;
            _closeEvent.Reset();
            int remainSecond = await CountDownTimer(interval);
            // A nonzero count means the loop was stopped early through _closeEvent, and in that
            // case the button is not re-enabled here.
            if (remainSecond == 0)
            {
                SendVerifyCommand.IsEnabled = true;
                SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and ticks each time WaitOne times out after one second.
        /// With an interval of 60, the ticks show 59 down to 0, the 61st tick sets _closeEvent and
        /// 0 is returned, so the button comes back about 61 seconds after the start.
        /// SendButtonContent is written from that background thread.
        /// </summary>
        private Task<int> CountDownTimer(int interval)
        {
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

        /// <summary>
        /// Returns the first failure in order: empty password, then format, then confirmation
        /// mismatch. The pattern accepts 6 to 20 ASCII letters and digits that are neither all
        /// digits nor all letters, so abc123 passes while 123456 and abcdefgh give
        /// PasswordIsInvalid. Success is reported as EmailAddressIsValid so that subclasses can
        /// compare it like their own field checks.
        /// </summary>
        protected RecoverPasswordStatus ProCheck()
        {
            if (string.IsNullOrWhiteSpace(_password))
                return RecoverPasswordStatus.PasswordIsRequired;

            var regex = new Regex(@"^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");
            bool matchResult = false;
            if (Password != null)
            {
                matchResult = !regex.IsMatch(Password);
            }

            if (Password.Length < 6 || Password.Length > 20 || matchResult)
                return RecoverPasswordStatus.PasswordIsInvalid;

            // Reached only after the format passes, so a password that is both malformed and
            // mismatched reports PasswordIsInvalid.
            if (_password != _confirmPassword)
            {
                return RecoverPasswordStatus.ConfirmPasswordIsInvalid;
            }

            return RecoverPasswordStatus.EmailAddressIsValid;
        }

        private void ExecuteAfterRecoverPasswordSuccess()
        {
            RegisterAccountManager.OnRecoverPasswordSuccessful();
        }

        /// <summary>
        /// Assigning through the properties raises change notifications and re-runs
        /// OnSubmitCommandIsEnable for each field that changes, so the subclass can disable submit.
        /// </summary>
        protected void Clear()
        {
            VerifyCode = string.Empty;
            Password = string.Empty;
            ConfirmPassword = string.Empty;
        }
    }
}
