/*
 * Drives the change-password page. ConfirmCommand validates the new password locally, calls the
 * account manager, and maps each ChangePasswordResult to a hint or a translated ErrorText. One
 * constructor serves the normal page and reads the all-in-one setting. The other serves a forced
 * first-login reset: it takes a callback run after success, and makes closing the page require
 * confirmation and log off.
 */
using System.Windows.Input;

using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using System.Text.RegularExpressions;
using System;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class AlterPasswordViewModel: BasePageViewModel,IAlterPasswordPageViewModel
    {
        private readonly ILoginManager _loginManager;
        private readonly IAccountManager _accountManager;

        private string _originalPassword;
        private string _newPassword;
        private string _confirmNewPassword;
        private string _errorText;
        private IClientConfigurationManager _clientConfigurationManager;
        /// <summary>
        /// Only the parameterless constructor sets this; the confirm path reads the configuration
        /// manager again instead.
        /// </summary>
        private bool _isAllInone;
        private bool _isFirstlogin;
        private Action _showSecretPage;

        public string OriginalPassword
        {
            get
            {
                return _originalPassword;
            }

            set
            {
                if (_originalPassword == value)
                {
                    return;
                }
                _originalPassword = value;
                OnPropertyChanged("OriginalPassword");
                
            }
        }

        public string NewPassword
        {
            get
            {
                return _newPassword;
            }

            set
            {
                if (_newPassword == value)
                {
                    return;
                }
                _newPassword = value;
                OnPropertyChanged("NewPassword");
            }
        }

        public string ConfirmNewPassword
        {
            get
            {
                return _confirmNewPassword;
            }

            set
            {
                if (_confirmNewPassword == value)
                {
                    return;
                }
                _confirmNewPassword = value;
                OnPropertyChanged("ConfirmNewPassword");
            }
        }
        public string NewPasswordFormat
        {
            get
            {
                return TranslateHelper.Translate("NewPasswordFormat");
            }
        }
        public string ConfirmPasswordFormat
        {
            get
            {
                return TranslateHelper.Translate("ConfirmPasswordFormat");
            }
        }
        public string ErrorText
        {
            get
            {
                return _errorText;
            }

            set
            {
                if (_errorText == value)
                {
                    return;
                }
                _errorText = value;
                OnPropertyChanged("ErrorText");
            }
        }

        public ICommand ConfirmCommand { get; }

        public AlterPasswordViewModel()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            ConfirmCommand = new ButtonCommand(OnConfirmExecute, "Submit");
            _clientConfigurationManager= AppManager.Instance.GetManager<IClientConfigurationManager>();
            _isAllInone = _clientConfigurationManager.IsAllInOneVersion;
        }
        /// <summary>
        /// This constructor does not fetch the configuration manager. It pre-fills ErrorText so a
        /// first-login user sees why the page appeared.
        /// </summary>
        public AlterPasswordViewModel(Action ShowSecretPage,bool isFirstlogin=false)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            ConfirmCommand = new ButtonCommand(OnConfirmExecute, "Submit");
            _isFirstlogin = isFirstlogin;
            _showSecretPage = ShowSecretPage;
            ErrorText= isFirstlogin ? TranslateHelper.Translate("NeedResetPasswordWhenFirstLogin"):string.Empty;
        }

        /// <summary>
        /// During a first-login reset, closing is allowed only after OK, which starts a log-off
        /// without awaiting it; Cancel keeps the page open.
        /// </summary>
        protected override void OnExecuteClose(object o)
        {
            if (_isFirstlogin)
            {
              var result= AppManager.Instance.GetManager<IUIManager>().ShowMessageBox("Warning", "NeedResetPasswordWhenFirstLogin", IUS.Common.Client.Enums.MessageBoxButtonEnum.OKCancel);
                if (result== IUS.Common.Client.Enums.MessageBoxResult.OK)
                {
                    AppManager.Instance.GetManager<ILoginManager>().LogOffAsync(false, false);
                }
                else
                {
                    return;
                }
                base.OnExecuteClose(o);
                return;
            }
            base.OnExecuteClose(o);
        }
        /// <summary>
        /// The checks run in order: empty, format, confirmation match, all-in-one default password.
        /// The first failure sets ErrorText and stops before any server call.
        /// </summary>
        private async void OnConfirmExecute(object o)
        {
            if (string.IsNullOrEmpty(_newPassword) || string.IsNullOrEmpty(_confirmNewPassword))
            {
                ErrorText = TranslateHelper.Translate("PasswordIsEmpty");
                return;
            }


            bool isAllInOne = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;
            // Allows 6 to 20 ASCII letters or digits, and the lookaheads reject all-digit or
            // all-letter strings. For example, "123456" and "abcdef" fail, "abc123" passes, and
            // "abc_12" fails.
            var reg = new Regex(@"^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");
            var alphaNumericRegex = false;
            if (_newPassword !=null)
            {
                alphaNumericRegex = !reg.IsMatch(_newPassword);
            }
            // _newPassword is known to be non-empty here because of the first check; the length
            // tests repeat what the regex already requires.
            if (_newPassword.Length < 6 || _newPassword.Length > 20 || alphaNumericRegex)
            {
                ErrorText = TranslateHelper.Translate("NewPasswordFormatError");
                return;
            }
            // string.Equals compares ordinally, so the confirmation must match case exactly.
            if (!string.Equals(_newPassword , _confirmNewPassword))
            {
                ErrorText = TranslateHelper.Translate("ConfirmPasswordNotMatch");
                return;
            }
            // Only the all-in-one version forbids this particular literal as the new password.
            if ((isAllInOne && _newPassword == "alsaren123"))
            {
                ErrorText = TranslateHelper.Translate("CanNotChangePasswordToDefaultOne");
                return;
            }
            try
            {  
                // The finally block clears the busy flag even when the call throws.
                IsBusy = true;
                var result = await _accountManager.ChangeAccountPasswordAsync(_originalPassword, _newPassword);
                switch (result)
                {
                    
                    // On success, the all-in-one version stores the new password in configuration.
                    // The page then shows a hint, closes, and finally runs the first-login
                    // callback, if one was given.
                    case ChangePasswordResult.Success:
                        var uiManager = AppManager.Instance.GetManager<IUIManager>();
                        if (_isFirstlogin)
                        {
                            _isFirstlogin = false;
                        }
                        if (isAllInOne)
                        {
                            AppManager.Instance.GetManager<IClientConfigurationManager>().NewPassword = _newPassword;
                           
                        }
                        uiManager.ShowHintMessage("AlterPasswordSuccess");
                        OnClosedRequest();
                        _showSecretPage?.Invoke();
                        break;
                    case ChangePasswordResult.WrongOriginalPassword:
                        ErrorText = TranslateHelper.Translate("OriginalPasswordError");
                        break;
                    case ChangePasswordResult.Fail:
                        ErrorText = TranslateHelper.Translate("AlterPasswordFail");
                        break;
                    case ChangePasswordResult.Unknown:
                        ErrorText = TranslateHelper.Translate("AlterPasswordError");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the call is logged and shown as the same generic error as
                // Unknown.
                Logger.WriteLineError(string.Format("change password error:{0}", ex));
                ErrorText = TranslateHelper.Translate("AlterPasswordError");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
