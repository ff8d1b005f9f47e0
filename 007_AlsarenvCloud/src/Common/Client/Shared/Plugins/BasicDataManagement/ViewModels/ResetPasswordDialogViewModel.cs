/*
 * Collects a new password and its confirmation for one named record, checks them, then calls the
 * callback the caller supplied. The dialog closes only when that callback returns true. Any failed
 * check or false result shows a hint and leaves the dialog open.
 */
using System;
using System.Text.RegularExpressions;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    public class ResetPasswordDialogViewModel : ModalPageViewModel, IResetPasswordDialogViewModel
    {
        private Func<string, bool> _resetPasswordAction;
        private IUIManager _uiManager;

        public ButtonCommand SubmitCommand { get; }

        public ResetPasswordDialogViewModel(Func<string, bool> resetPassword, string name)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            Name = name;
            SubmitCommand = new ButtonCommand(OnSubmmit);
            _resetPasswordAction = resetPassword;
        }

        private void OnSubmmit(object obj)
        {
            if (!ValidatePassword()) return;
            // A null callback yields null, which counts as failure.
            var res = _resetPasswordAction?.Invoke(Password);
            if (res == true)
            {
                _uiManager.ShowHintMessage("ResetPasswordSuccessfully");
                OnExecuteSubmitCommand(obj);
            }
            else
            {
                _uiManager.ShowHintMessage("ResetPasswordFailed");
            }
        }

        private bool ValidatePassword()
        {
            if (Password != ConfirmPassword)
            {
                _uiManager.ShowHintMessage("ConfirmPasswordNotMatch");
                return false;
            }
            // The pattern requires 6 to 20 letters or digits that are neither all digits nor all
            // letters; e.g. abc123 matches and 123456 does not.
            Regex r = new Regex("^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");
            bool IsMatchPassword = false;
            if (Password!= null)
            {
                // IsMatchPassword is true when the pattern fails, and the pattern is applied only
                // in the all-in-one version; other versions rely on the length rule alone.
                IsMatchPassword = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion ? !r.IsMatch(Password) : false;
            }
            // A null password, or one outside 6 to 20 characters, fails in every version.
            if (Password == null || (Password.Length < 6 || Password.Length > 20) || IsMatchPassword)
            {
                _uiManager.ShowHintMessage("PasswordIsInvalid");
                return false;
            }
            return true;
        }

        public string Name { get; set; }
        public string Password { get; set; }

        public string ConfirmPassword { get; set; }
    }
}
