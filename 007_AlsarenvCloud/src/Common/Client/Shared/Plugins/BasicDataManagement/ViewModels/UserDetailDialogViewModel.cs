/*
 * Edits one user record in a dialog that either creates a new user or updates an existing one. The
 * no-argument constructor passes true to the base, the UserModel constructor passes false, and
 * OnSubmit branches on IsCreateNew. Both paths work on a NewUserInfoModel: a fresh one for
 * creation, or one filled from the given UserModel's fields for an update. Submitting checks the
 * fields, calls Create or Update on IUserManagementManger and shows a hint for the returned
 * status. On Ok it runs MacViewCallback, notifies the manager and closes.
 */
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    public class UserDetailDialogViewModel : BasicDataManagementDialogBase, IUserDetailDialogViewModel
    {
        private IUserManagementManger _userManagementManger;

        public NewUserInfoModel NewUserInfoViewModel { get; private set; }
        public UserModel UserViewModel { get; private set; }

        public UserDetailDialogViewModel()
            : base(true)
        {
            Initialize();
            NewUserInfoViewModel = new NewUserInfoModel();
        }

        public UserDetailDialogViewModel(UserModel userViewModel)
            : base(false)
        {
            Initialize();
            UserViewModel = userViewModel;
            // The form binds to this separate model rather than to UserViewModel, and only the
            // fields listed here are carried over.
            NewUserInfoViewModel = new NewUserInfoModel()
            {
                Id = userViewModel.Id,
                FullName = userViewModel.FullName,
                UserPermission = userViewModel.UserPermissions,
                Name = userViewModel.Name,
                Email = userViewModel.Email,
                Phone = userViewModel.Phone,
            };
        }

        private void Initialize()
        {
            _userManagementManger = AppManager.Instance.GetManager<IUserManagementManger>();
        }

        protected override async void OnSubmit(object obj)
        {
            // Each failed check already shows its own hint, so returning here is enough.
            if (!ValidateProperties()) return;
            if (IsCreateNew)
            {
                // New users get a fixed password and a matching confirmation before Create is
                // called.
                NewUserInfoViewModel.Password = "<DEFAULT_USER_PASSWORD>";
                NewUserInfoViewModel.ConfirmPassword = "<DEFAULT_USER_PASSWORD>";
                var result = await _userManagementManger.Create(NewUserInfoViewModel);
                // The hint is shown for every status before the Ok check, so failures are reported
                // without closing the dialog.
                ShowHintMessage(result);
                if (result == UserInfoStatus.Ok)
                {
                    Logger.WriteUserOperationLog("Create a user named: " + NewUserInfoViewModel?.Name);
                    MacViewCallback?.Invoke();
                    _userManagementManger.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
            else
            {
                var updateResult = await _userManagementManger.Update(this.NewUserInfoViewModel);
                ShowHintMessage(updateResult);
                if (updateResult == UserInfoStatus.Ok)
                {
                    MacViewCallback?.Invoke();
                    _userManagementManger.OnDataUpdatedSuccessfully();
                    OnExecuteSubmitCommand(obj);
                }
            }
        }

        private bool ValidateProperties()
        {
            // The name is trimmed before the checks, so a whitespace-only name counts as empty and
            // padding does not count toward the 20-character limit.
            var userName = NewUserInfoViewModel.Name?.Trim();

            if (string.IsNullOrEmpty(userName))
            {
                UiManager.ShowHintMessage("NameCannotBeNull");
                return false;
            }
            if (userName.Length > 20)
            {
                UiManager.ShowHintMessage("NameExceedMaxLength");
                return false;
            }
            if (string.IsNullOrEmpty(NewUserInfoViewModel.FullName?.Trim()))
            {
                UiManager.ShowHintMessage("LastNameCannotBeNull");
                return false;
            }
            if (NewUserInfoViewModel.FullName?.Trim().Length > 20)
            {
                UiManager.ShowHintMessage("LastNameExceedMaxLength");
                return false;
            }
            // Phone is optional; when given, its trimmed form must be exactly 11 characters, so 12
            // digits fail.
            if (!string.IsNullOrEmpty(NewUserInfoViewModel.Phone?.Trim()) && NewUserInfoViewModel.Phone?.Trim().Length != 11)
            {
                UiManager.ShowHintMessage("PhoneNumberIsInvalid");
                return false;
            }
            return true;
        }

        private void ShowHintMessage(UserInfoStatus status)
        {
            string message = string.Empty;
            switch (status)
            {
                case UserInfoStatus.Ok:
                    // Ok picks the add or the edit message from IsCreateNew.
                    message = IsCreateNew ? "AddUserSuccessfully" : "EditUserSuccessfully";
                    break;
                case UserInfoStatus.DuplcatedName:
                    message = "UserNameDuplicated";
                    break;
                case UserInfoStatus.ExccedMaxLimit:
                    message = "ExccedMaxLimit";
                    break;
                // Unknown returns without any hint, while unlisted statuses fall to default and
                // pass an empty message string.
                case UserInfoStatus.Unknown:
                    return;
                case UserInfoStatus.DuplcatedPhoneNumber:
                    message = "DuplcatedPhoneNumber";
                    break;
                default:
                    break;
            }
            UiManager.ShowHintMessage(message.ToString());
        }

    }
}
