/*
 * Page view model for changing the account password. The confirm command validates the typed
 * fields in order (both new fields filled, length and format, match, not the default password in
 * the all-in-one build), writing a translated message to ErrorText and stopping at the first
 * failure. Only after that does it call the account manager and map each ChangePasswordResult to a
 * message or, on success, a hint, a close request and the optional follow-up callback. When opened
 * for a first login, the page refuses a plain close: the user must confirm a log off or stay on
 * the page.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    class AlterPasswordViewModel : BasePageViewModel, IAlterPasswordPageViewModel
    {
        private readonly IAccountManager _accountManager;
        private string _originalPassword;
        private string _newPassword;
        private string _confirmNewPassword;
        private string _errorText;
        /// <summary>
        /// True while the password change is forced by a first login; it changes how closing
        /// behaves and is cleared after a successful change.
        /// </summary>
        private bool _isFirstlogin;
        /// <summary>
        /// Optional action run after a successful change; it is null when the parameterless
        /// constructor is used.
        /// </summary>
        private Action _showSecretPage;

        public string OriginalPassword
        {
            get => _originalPassword;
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
            get => _newPassword;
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
            get => _confirmNewPassword;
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

        public string ErrorText
        {
            get => _errorText;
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
        }

        /// <summary>
        /// Used when a follow-up action is needed; on a first login the error text starts with the
        /// reset notice, otherwise it is empty.
        /// </summary>
        public AlterPasswordViewModel(Action ShowSecretPage, bool isFirstlogin = false)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            ConfirmCommand = new ButtonCommand(OnConfirmExecute, "Submit");
            _isFirstlogin = isFirstlogin;
            _showSecretPage = ShowSecretPage;
            ErrorText = isFirstlogin ? TranslateHelper.Translate("NeedResetPasswordWhenFirstLogin") : string.Empty;
        }

        protected override void OnExecuteClose(object o)
        {
            // On a first login, closing asks OK or Cancel: OK starts a log off without waiting for
            // it and then closes, while Cancel returns and leaves the page open.
            if (_isFirstlogin)
            {
                var tmp = AppManager.Instance.GetManager<IUIManager>();
                var result = tmp.ShowMessageBox("Warning", "NeedResetPasswordWhenFirstLogin", MessageBoxButtonEnum.OkCancel);
                if (result == MessageBoxResult.Ok)
                {
                    AppManager.Instance.GetManager<ILoginManager>().LogOffAsync(false, false);
                }
                else
                {
                    return;
                }
                base.OnExecuteClose(o);
            }
            else
            {
                base.OnExecuteClose(o);
            }
        }
        private async void OnConfirmExecute(object o)
        {
            // The original password is not checked here, only the two new fields; this check also
            // keeps the length test below from seeing a null value.
            if (string.IsNullOrEmpty(_newPassword) || string.IsNullOrEmpty(_confirmNewPassword))
            {
                ErrorText = TranslateHelper.Translate("PasswordIsNull");
                return;
            }

            bool isAllInOne = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion;
            // Matches 6 to 20 ASCII letters and digits that are neither all digits nor all
            // letters; for example "abc123" matches, while "123456" and "abcdef" do not.
            var reg=new Regex("^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");
            var passWordRestriction = false;
            if (_newPassword != null) passWordRestriction = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion && !reg.IsMatch(_newPassword);
            // Fails for a length outside 6 to 20 in every build, and for a regex miss only in the
            // all-in-one build; so "abcdef" passes here in other builds, and the two builds show
            // different messages.
            if(_newPassword.Length < 6 || _newPassword.Length > 20 | passWordRestriction)
            {
                ErrorText = isAllInOne? TranslateHelper.Translate("NewPasswordFormatError2") : TranslateHelper.Translate("NewPasswordFormatError");
                return;
            }

            // Uses an ordinal, case-sensitive comparison, so "Abc123" and "abc123" do not match.
            if (!string.Equals(_newPassword, _confirmNewPassword))
            {
                ErrorText = TranslateHelper.Translate("PasswordIsNotEqual");
                return;
            }

            // In the all-in-one build the default password literal is refused as a new password.
            if (isAllInOne && _newPassword == "alsaren123")
            {
                ErrorText = TranslateHelper.Translate("CanNotChangePasswordToDefaultOne");
                return;
            }

            try
            {
                IsBusy = true;
                var result = await _accountManager.ChangeAccountPasswordAsync(_originalPassword, _newPassword);
                switch (result)
                {
                    case ChangePasswordResult.Success:
                        var uiManager = AppManager.Instance.GetManager<IUIManager>();
                        // Clearing the flag means that a later close no longer asks for a log off.
                        if (_isFirstlogin)
                        {
                            _isFirstlogin = false;
                        }
                       
                        uiManager.ShowHintMessage("AlterPasswordSuccess");
                        OnClosedRequest();
                        // Runs only after the hint and the close request, and only when a callback
                        // was given.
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

                    // Any other result value leaves ErrorText unchanged.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"change password error:{e}");
                ErrorText = TranslateHelper.Translate("AlterPasswordError");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
