/*
 * Backs the add and edit user dialog. The parameterless constructor opens it with an empty form,
 * and the UserModel constructor copies that user into the form. On submit the form is validated
 * locally and then sent to the user management manager's Create or Update, chosen by IsCreateNew.
 * The returned status picks a hint message. Only an Ok status runs the view callback, tells the
 * manager that data changed and completes the base submit command.
 */
using System;

using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    public class UserDetailDialogViewModel : BasicDataManagementDialogBase, IUserDetailDialogViewModel
    {
        #region Private Fields

        private IUserManagementManger _userManagementManger;

        #endregion Private Fields

        #region Public Constructors

        public UserDetailDialogViewModel() : base(true)
        {
            Initialize();
            NewUserInfoViewModel = new NewUserInfoModel();
        }

        public UserDetailDialogViewModel(UserModel userViewModel) : base(false)
        {
            Initialize();
            UserViewModel = userViewModel;
            // Copies only identity, contact and permission fields, so password and applications
            // stay null for Update. Phone is the value that UserModel already decrypted.
            NewUserInfoViewModel = new NewUserInfoModel
            {
                Id = userViewModel.Id,
                FullName = userViewModel.FullName,
                UserPermission = userViewModel.UserPermissions,
                Name = userViewModel.Name,
                Email = userViewModel.Email,
                Phone = userViewModel.Phone,
            };
        }

        #endregion Public Constructors

        #region Public Properties

        public NewUserInfoModel NewUserInfoViewModel { get; private set; }

        public UserModel UserViewModel { get; private set; }

        #endregion Public Properties

        #region Private Methods

        private void Initialize() => _userManagementManger = AppManager.Instance.GetManager<IUserManagementManger>();

        protected override async void OnSubmit(object obj)
        {
            // A failed check shows its own hint and stops before any server call.
            if(!ValidateProperties())
                return;

            if(IsCreateNew)
            {
                // Create mode fills both password fields with the same fixed default value, so
                // every new account starts with it and the pair always matches.
                NewUserInfoViewModel.Password = "DEFAULT_USER_PASSWORD";
                NewUserInfoViewModel.ConfirmPassword = "DEFAULT_USER_PASSWORD";

                var status = await _userManagementManger.Create(NewUserInfoViewModel);

                // A hint is shown for every returned status except Unknown, before success is
                // checked.
                ShowHintMessage(status);

                if(status == UserInfoStatus.Ok)
                {
                    // Only creation is written to the user operation log; edits are not.
                    Logger.WriteUserOperationLog($"Create a user named: {NewUserInfoViewModel?.Name}", "");
                    MacViewCallback?.Invoke();
                    _userManagementManger.OnDataUpdatedSuccessfully();
                    // Runs only after an Ok status, so a failed save leaves the form as entered.
                    OnExecuteSubmitCommand(obj);
                }
            }
            else
            {
                var status = await _userManagementManger.Update(NewUserInfoViewModel);
                ShowHintMessage(status);
                if(status == UserInfoStatus.Ok)
                {
                    MacViewCallback?.Invoke();
                    _userManagementManger.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
        }

        private bool ValidateProperties()
        {
            // Length is checked after trimming; e.g. "  bob  " counts as 3 characters. The stored
            // value itself is not trimmed.
            var name = NewUserInfoViewModel.Name?.Trim();
            if(string.IsNullOrEmpty(name))
            {
                UiManager.ShowHintMessage("NameCannotBeNull");
                return false;
            }

            // Name and full name must each be 1 to 20 characters after trimming; 21 fails.
            if(name.Length > 20)
            {
                UiManager.ShowHintMessage("NameExceedMaxLength");
                return false;
            }

            if(string.IsNullOrEmpty(NewUserInfoViewModel.FullName?.Trim()))
            {
                UiManager.ShowHintMessage("LastNameCannotBeNull");
                return false;
            }

            if(NewUserInfoViewModel.FullName?.Trim().Length > 20)
            {
                UiManager.ShowHintMessage("LastNameExceedMaxLength");
                return false;
            }

            // Phone is optional: blank or whitespace passes. Otherwise the trimmed length must be
            // exactly 11, and the characters are not checked.
            if(!string.IsNullOrEmpty(NewUserInfoViewModel.Phone?.Trim()))
            {
                if(NewUserInfoViewModel.Phone?.Trim().Length != 11)
                {
                    UiManager.ShowHintMessage("PhoneNumberIsInvalid");
                    return false;
                }
            }
            return true;
        }

        private void ShowHintMessage(UserInfoStatus status)
        {
            var message = string.Empty;
            // Unknown returns without a hint; each other listed status maps to a fixed message
            // key.
            switch(status)
            {
                case UserInfoStatus.Ok:
                    // The same Ok status reads as added or edited depending on the dialog mode.
                    message = IsCreateNew
                                ? "AddUserSuccessfully"
                                : "EditUserSuccessfully";
                    break;
                case UserInfoStatus.DuplcatedName:
                    message = "UserNameDuplicated";
                    break;
                case UserInfoStatus.ExccedMaxLimit:
                    message = "ExccedMaxLimit";
                    break;
                case UserInfoStatus.Unknown:
                    return;
                case UserInfoStatus.DuplcatedPhoneNumber:
                    message = "DuplcatedPhoneNumber";
                    break;
            }
            UiManager.ShowHintMessage(message.ToString());
        }

        #endregion Private Methods
    }
}
