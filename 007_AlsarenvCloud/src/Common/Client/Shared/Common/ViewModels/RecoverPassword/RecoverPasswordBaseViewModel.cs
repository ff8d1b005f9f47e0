/*
 * Shared base for the password-recovery tabs, holding the verify code, the password pair, the
 * status text and the send-button caption, plus the send-code and submit commands. Each command
 * runs an async void handler that awaits a method the subclass overrides, logs any exception, and
 * then writes the resulting status name to RecoverStatus. After a code is sent, a background loop
 * counts the send button down once per second and re-enables it at zero.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;
using Alsaren.vCloud.Common.Client.Shared.Managers.Account;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Application = Xamarin.Forms.Application;

namespace Alsaren.vCloud.Common.Client.Shared.Common.ViewModels.RecoverPassword
{
    internal abstract class RecoverPasswordBaseViewModel : TabItemViewModel
    {
        public bool IsForeign
        {
            get => _isForeign;

            set
            {
                if (_isForeign != value)
                {
                    _isForeign = value;
                    OnPropertyChanged(() => IsForeign);    
                }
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
                    OnPropertyChanged(() => Password);
                    // Each of the three input setters calls this hook so the subclass can decide
                    // again whether submit is allowed.
                    OnSubmitCommandIsEnable();
                }
            }
        }
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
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

        public string VerifyCode
        {
            get => _verifyCode;
            set
            {
                if (_verifyCode != value)
                {
                    _verifyCode = value;
                    OnPropertyChanged(() => VerifyCode);
                    OnSubmitCommandIsEnable();
                }
            }
        }
        public string RecoverStatus
        {
            get { return _recoverStatus; }
            set
            {
                if (_recoverStatus != value)
                {
                    _recoverStatus = value;
                    OnPropertyChanged(() => RecoverStatus);
                }
            }
        }
        public string SendButtonContent
        {
            get { return _sendButtonContent; }
            set
            {
                if (_sendButtonContent != value)
                {
                    _sendButtonContent = value;
                    OnPropertyChanged("SendButtonContent");
                }
            }
        }

        public bool SendVerifyCodeEnable
        {
            get { return _sendVerifyCodeEnable; }
            set
            {
                if (_sendVerifyCodeEnable != value)
                {
                    _sendVerifyCodeEnable = value;
                    OnPropertyChanged("SendVerifyCodeEnable");
                  
                }
            }
        }
        public ButtonCommand SendVerifyCommand { get; }
        public ButtonCommand SubmitCommand { get; }

        protected abstract bool CanSendVerifyCommanExecuted(object arg);

        /// <summary>
        /// Ends the countdown loop once set. It is reset at the start of each countdown and set
        /// only inside the loop, when the count reaches zero.
        /// </summary>
        private readonly ManualResetEvent _closeEvent = new ManualResetEvent(false);

        private string _verifyCode;
        private string _password;
        private string _confirmPassword;
        private string _recoverStatus;
        protected readonly IRegisterAccountManager RegisterAccountManager;
        private string _sendButtonContent;
        private bool _sendVerifyCodeEnable;
        private bool _isForeign;

        protected RecoverPasswordBaseViewModel() : base(string.Empty)
        {
            RegisterAccountManager = AppManager.Instance.GetManager<IRegisterAccountManager>();
            // The abstract CanSendVerifyCommanExecuted gates the send command, and subclasses make
            // it re-query by calling OnCanExecuteChanged when their target field changes.
            SendVerifyCommand = new ButtonCommand(OnSendVerifyCode, string.Empty, CanSendVerifyCommanExecuted);
            SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
            // Submit starts disabled and is turned on only by a subclass's OnSubmitCommandIsEnable
            // once every field is filled.
            SubmitCommand = new ButtonCommand(OnRecoverPassword, "", null) {IsEnabled = false, Description="Commit" };
        }

        protected virtual void OnSubmitCommandIsEnable() { }

        protected virtual void OnSendVerifyCodeEnableChange() { }

        async void OnSendVerifyCode(object o)
        {
            // If SendVerifyCode throws, the assignment inside try never completes, so the status
            // shown is ConnectFail.
            var status = RecoverPasswordStatus.ConnectFail;
            try
            {
                status = await this.SendVerifyCode();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("OnSendVerifyCode error:{0}", e));
            }
            finally
            {
                // Every status is shown by its enum name except PasswordIsInvalid, which is
                // replaced by the key NewPasswordFormatError2.
                RecoverStatus = status.ToString() == "PasswordIsInvalid" ? "NewPasswordFormatError2" : status.ToString();
            }
        }

        async void OnRecoverPassword(object o)
        {
            var status = RecoverPasswordStatus.ConnectFail;
            try
            {
                status = await this.RecoverPassword();
                // Only RecoverPasswordSuccessful notifies the account manager; every other status
                // just updates RecoverStatus.
                if (status == RecoverPasswordStatus.RecoverPasswordSuccessful)
                {
                    //修改密码成功执行
                    ExecuteAfterRecoverPasswordSuccess();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("OnRegisterAccount error:{0}", e));

            }
            finally
            {
                RecoverStatus = status.ToString() == "PasswordIsInvalid" ? "NewPasswordFormatError2" : status.ToString();
            }
        }

        protected virtual async Task<RecoverPasswordStatus> SendVerifyCode()
        {
            return await new Task<RecoverPasswordStatus>(() => RecoverPasswordStatus.ConnectFail);
        }
        protected virtual async Task<RecoverPasswordStatus> RecoverPassword()
        {
            return await new Task<RecoverPasswordStatus>(() => RecoverPasswordStatus.ConnectFail);
        }

        //验证码发送成功60s倒计时
        protected async void CountDownSendButton(int interval = 60)
        {
            SendVerifyCommand.IsEnabled = false;
            _closeEvent.Reset();

            // The timer runs on the thread pool, so the SendButtonContent changes it makes are
            // raised from a background thread.
            int liveTime = await CountDownTimer(interval);

            if (liveTime == 0)
            {
                SendVerifyCommand.IsEnabled = true;
                SendButtonContent = TranslateHelper.Translate("GetVerifyCode");
            }
        }

        #region Timer
        private Task<int> CountDownTimer(int interval)
        {
            return Task.Run(
                () =>
                {
                    // Trace for interval 60: each one-second timeout decrements the count and
                    // shows 59 down to 0. The next timeout finds 0 and sets the event, and the
                    // following WaitOne returns true at once, ending the loop with 0 after about
                    // 61 seconds.
                    while (!_closeEvent.WaitOne(TimeSpan.FromSeconds(1))) //每秒钟执行一次
                    {
                        if (interval > 0)
                        {
                            interval--;
                            // The translated text is a format string that receives the remaining
                            // seconds as argument 0.
                            SendButtonContent = string.Format(TranslateHelper.Translate("RetryAfterSeconds"), interval);
                        }
                        else
                        {
                            _closeEvent.Set();
                        }
                    }

                    return interval;
                }
            );
        }
        #endregion

        /// <summary>
        /// Checks run in order and return the first failure: a blank password, then length or
        /// format, then a mismatch with ConfirmPassword. Available means every check passed.
        /// </summary>
        protected RecoverPasswordStatus ProCheck()
        {
            if (string.IsNullOrWhiteSpace(_password))
            {
                return RecoverPasswordStatus.PasswordIsEmpty;
            }
            // Accepts 6 to 20 letters and digits that are neither all digits nor all letters.
            // "abc123" matches; "123456" and "abcdef" do not, and "abc_12" fails on the
            // underscore.
            Regex regex = new Regex(@"^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");

            bool bPswDormat = false;
            if (Password != null)
            {
                // The pattern applies only when IsAllInOneVersion is true; otherwise any
                // characters of length 6 to 20 pass this step.
                bPswDormat = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion
                             && !regex.IsMatch(Password);
            }

            // Length is checked in every build, so "ab12" fails with PasswordIsInvalid even when
            // the pattern is not applied.
            if (_password.Length < 6 || _password.Length > 20 || bPswDormat)
            {
                return RecoverPasswordStatus.PasswordIsInvalid;
            }
            if (_password != _confirmPassword)
            {
                return RecoverPasswordStatus.ConfirmPasswordNotMatch;
            }

            return RecoverPasswordStatus.Available;
        }

        private void ExecuteAfterRecoverPasswordSuccess()
        {
            RegisterAccountManager.OnRecoverPasswordSuccessful();
        }
        /// <summary>
        /// Each assignment goes through its setter, so clearing also re-runs
        /// OnSubmitCommandIsEnable, which in the phone and email tabs disables submit.
        /// </summary>
        protected void Clear()
        {
            VerifyCode = string.Empty;
            Password = string.Empty;
            ConfirmPassword = string.Empty;
        }
    }
}
