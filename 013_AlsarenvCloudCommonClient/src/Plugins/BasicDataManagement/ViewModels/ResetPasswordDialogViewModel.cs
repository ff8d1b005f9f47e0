using System;
using System.Text.RegularExpressions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Class ResetPasswordDialogViewModel.
    /// </summary>
    public class ResetPasswordDialogViewModel : ModalPageViewModel, IResetPasswordDialogViewModel
    {
        /// <summary>
        /// The reset password action
        /// </summary>
        private Func<string, bool> _resetPasswordAction;
        /// <summary>
        /// The user interface manager
        /// </summary>
        private IUIManager _uiManager;

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>The submit command.</value>
        public ButtonCommand SubmitCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResetPasswordDialogViewModel"/> class.
        /// </summary>
        /// <param name="resetPassword">The reset password.</param>
        /// <param name="name">The name.</param>
        public ResetPasswordDialogViewModel(Func<string, bool> resetPassword, string name)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            this.Name = name;
            this.SubmitCommand = new ButtonCommand(this.OnSubmmit);
            _resetPasswordAction = resetPassword;
        }

        /// <summary>
        /// Called when [submmit].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnSubmmit(object obj)
        {
            if (!ValidatePassword())
            {
                return;
            }

            // A missing callback leaves the result null, which is treated as a failure.
            var result = this._resetPasswordAction?.Invoke(Password);
            if (result != null && result.Value)
            {
                this._uiManager.ShowHintMessage("ResetPasswordSuccessfully");
                this.OnExecuteSubmitCommand(obj);
            }
            else
            {
                this._uiManager.ShowHintMessage("ResetPasswordFailed");
            }
        }

        /// <summary>
        /// Validates the password.
        /// </summary>
        /// <returns><c>true</c> if the password is valid, <c>false</c> otherwise.</returns>
        private bool ValidatePassword()
        {
            // Checked first, so a mismatch is reported even when the password would also be
            // invalid.
            if (this.Password != this.ConfirmPassword)
            {
                _uiManager.ShowHintMessage("ConfirmPasswordNotMatch");
                return false;
            }

            // Letters and digits only, 6 to 20 characters, and neither all digits nor all letters;
            // applied only in the all-in-one build.
            var regex = new Regex("^(?![0-9]+$)(?![a-zA-Z]+$)[0-9A-Za-z]{6,20}$");
            bool isInValid = false;
            if (this.Password != null)
            {
                isInValid = AppManager.Instance.GetManager<IClientConfigurationManager>().IsAllInOneVersion && !regex.IsMatch(this.Password);
            }
            // Every build requires a length of 6 to 20; a null password always fails here.
            if ((this.Password == null || this.Password.Length < 6 || this.Password.Length > 20) | isInValid)
            {
                _uiManager.ShowHintMessage("PasswordIsInvalid");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }


        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the confirm password.
        /// </summary>
        /// <value>The confirm password.</value>
        public string ConfirmPassword { get; set; }

    }
}
