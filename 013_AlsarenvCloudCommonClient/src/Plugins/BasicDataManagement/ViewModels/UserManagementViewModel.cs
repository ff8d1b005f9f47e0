/*
 * Backs the paged user list. It loads users page by page through the user management manager,
 * filters them, and opens dialogs to add or edit a user, reset the selected user's password, or
 * assign devices or features to that user. Each dialog's ClosedRequest goes to the base's
 * OnModalDialogClosed. Deletion asks for confirmation, refuses the admin account, then resets to
 * the first page and reloads. PageIndex, PageSize and CanRefresh hold the paging state: a load at
 * page 0 clears the list, and each full page advances PageIndex so the next call fetches the
 * following page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    public class UserManagementViewModel : BasicDataViewModelBase, IUserManagementViewModel
    {
        #region Private Fields

        private UserModel _selectedUserModel;
        private ObservableCollection<UserModel> _userViewModels;
        private IUserManagementManger _userManagementManager;

        #endregion Private Fields

        #region Public Constructors

        public UserManagementViewModel()
        {
            ResetPasswordCommand = new ButtonCommand(OnResetPassword);
            // Both assign commands open the same AssignDependenciesDialogViewModel and differ only
            // in DialogTitle.
            AssignFeatureCommand = new ButtonCommand(OnAssingFeature);
            AssignDeviceCommand = new ButtonCommand(OnAssignDevice);
            _userViewModels = new ObservableCollection<UserModel>();
            _userManagementManager = AppManager.Instance.GetManager<IUserManagementManger>();
        }

        #endregion Public Constructors

        #region Public Properties

        public ButtonCommand ResetPasswordCommand { get;  }

        public ButtonCommand AssignFeatureCommand { get; }

        public ButtonCommand AssignDeviceCommand { get; }

        public bool IsVisibility => !IsAllInone;

        #endregion Public Properties

        #region Protected Methods

        protected override async void OnItemDeleting(object obj)
        {
            // Without a selection nothing happens beyond the hint that HasDataInfoSelected shows.
            if(!HasDataInfoSelected())
                return;

            // Only a Yes answer proceeds; any other answer leaves the list untouched.
            var message = UiManager.ShowMessageBox("Warning", TranslateHelper.Translate("DoYouWantDeleteUser"), MessageBoxButtonEnum.YesNo, null);

            if(message == MessageBoxResult.Yes)
            {
                if(DeleteDataInfo())
                {
                    UiManager.ShowHintMessage("DeleteSuccess");
                    // Logged after deletion, while SelectedUserViewModel still refers to the
                    // deleted user.
                    Logger.WriteUserOperationLog($"Delete a user named{SelectedUserViewModel?.Name}", "");
                    // Setting PageIndex to 0 and CanRefresh to true makes RefreshDataInfo skip its
                    // early return, clear the list and reload from the first page.
                    PageIndex = 0;
                    CanRefresh = true;
                    RefreshDataInfo();
                }
            }
        }

        private async void OnAssignDevice(object obj)
        {
            if(!HasDataInfoSelected())
                return;

            // The dialog receives only the selected user's id and name.
            var assignDependenciesDialogViewModel = new AssignDependenciesDialogViewModel(SelectedUserViewModel.Id, SelectedUserViewModel.Name)
            {
                DialogTitle = "AssignDevice"
            };
            assignDependenciesDialogViewModel.ClosedRequest += OnModalDialogClosed;

            await UiManager.ShowPageAsync<IAssignDependenciesDialogViewModel>(assignDependenciesDialogViewModel);
        }

        private async void OnAssingFeature(object obj)
        {
            if(!HasDataInfoSelected())
                return;

            var assignDependenciesDialogViewModel = new AssignDependenciesDialogViewModel(SelectedUserViewModel.Id, SelectedUserViewModel.Name)
            {
                DialogTitle = "AssignFeature"
            };
            assignDependenciesDialogViewModel.ClosedRequest += OnModalDialogClosed;

            await UiManager.ShowPageAsync<IAssignDependenciesDialogViewModel>(assignDependenciesDialogViewModel);
        }

        private async void OnResetPassword(object obj)
        {
            if(!HasDataInfoSelected())
                return;

            // ResetPassword is handed over as a callback, so the user id is read from
            // SelectedUserViewModel when the dialog calls it, not when the dialog opens.
            var resetPasswordDialogViewModel = new ResetPasswordDialogViewModel(ResetPassword, SelectedUserViewModel.Name);
            resetPasswordDialogViewModel.ClosedRequest += OnModalDialogClosed;

            await UiManager.ShowPageAsync<IResetPasswordDialogViewModel>(resetPasswordDialogViewModel);
        }

        /// <summary>
        /// Returns the manager's success flag for the selected user's id.
        /// </summary>
        private bool ResetPassword(string password) => _userManagementManager.ResetPassword(SelectedUserViewModel.Id, password);

        #endregion Protected Methods

        #region Protected Properties

        public ObservableCollection<UserModel> UserViewModels { get => _userViewModels; }

        public UserModel SelectedUserViewModel
        {
            get => _selectedUserModel;
            set
            {
                // Raises change notification even when the same user is assigned again.
                _selectedUserModel = value;
                OnPropertyChanged(() => SelectedUserViewModel);
            }
        }

        protected override async void RefreshDataInfo()
        {
            // The load runs as an async delegate through the main dispatcher, so the list and
            // IsBusy are changed there.
            PlatformManager.MainDispatcher.Invoke(async () =>
            {
                try
                {
                    // A non-empty list is left as it is unless CanRefresh is set; an empty list
                    // always loads.
                    if(!CanRefresh && UserViewModels.Count != 0)
                    {
                        return;
                    }
                    Logger.WriteUserOperationLog("Query the user data.", "");
                    IsBusy = true;

                    // Page 0 means a fresh load, so old rows are cleared; later pages append.
                    if(PageIndex == 0)
                    {
                        UserViewModels.Clear();
                    }

                    var datas = (await _userManagementManager.FilterData(PageIndex, PageSize, QueryString)).ToList();
                    // In the inspection version only users created on or after
                    // InspectionVersionDate are kept.
                    var userViewModels = IsInspectioVersion
                                     ? datas.Where(c => c.CreateTime >= InspectionVersionDate)
                                     : datas;
                    // When nothing is left, the same page is fetched again with the query string
                    // encrypted by ConfigCrypter.EncryptDES, and the inspection filter is applied
                    // again.
                    if(userViewModels.Count() == 0)
                    {
                        datas = (await _userManagementManager.FilterData(PageIndex, PageSize, new ConfigCrypter().EncryptDES(QueryString)))
                            .ToList();
                        userViewModels = IsInspectioVersion
                                     ? datas.Where(c => c.CreateTime >= InspectionVersionDate)
                                     : datas;
                    }
                    if(userViewModels == null)
                    {
                        IsBusy = false;
                        CanRefresh = true;
                        return;
                    }

                    // Judged on the raw server page, before the inspection filter; e.g. with
                    // PageSize 20, a page of 20 rows keeps paging even if the filter drops some of
                    // them.
                    CanRefresh = datas.Count == PageSize;

                    // A second, client-side filter keeps users whose name, full name or phone
                    // contains QueryString. Phone was decrypted by UserModel, so rows found by the
                    // encrypted retry can still match on the plain query.
                    UserViewModels.AddRange(userViewModels.Where(c => c.Name.Contains(QueryString) || c.FullName.Contains(QueryString) || c.Phone.Contains(QueryString)));

                    // Next page index follows the pages fetched from the server; a short page
                    // keeps the current index.
                    if(CanRefresh)
                    {
                        PageIndex++;
                    }

                    // PageIndex is still 0 here only when the first page came back short, so
                    // OnExamRecordRefresh runs only for a single, short first page.
                    if(PageIndex == 0)
                    {
                        OnExamRecordRefresh();
                    }
                }
                catch(Exception e)
                {
                    // Errors are only logged, and IsBusy is still reset after the catch.
                    Logger.WriteLineError("Refresh user data exception :" + e.Message);
                }
                IsBusy = false;
            });
        }

        protected override async void OnEditeDataInfo(object obj)
        {
            if(!HasDataInfoSelected())
                return;

            // The edit dialog starts from the selected UserModel.
            var dialogViewModel = new UserDetailDialogViewModel(SelectedUserViewModel)
            {
                DialogTitle = "EditUser"
            };
            dialogViewModel.ClosedRequest += OnModalDialogClosed;

            await UiManager.ShowPageAsync<IUserDetailDialogViewModel>(dialogViewModel);
        }

        protected override async void OnAddDataInfo(object obj)
        {
            // Built with the parameterless constructor, so the dialog starts with an empty form.
            var dialogViewModel = new UserDetailDialogViewModel
            {
                DialogTitle = "AddUser"
            };
            Logger.WriteUserOperationLog("Execute add user operation", "");

            dialogViewModel.ClosedRequest += OnModalDialogClosed;

            await UiManager.ShowPageAsync<IUserDetailDialogViewModel>(dialogViewModel);
        }

        protected override bool HasDataInfoSelected()
        {
            if(SelectedUserViewModel == null)
            {
                UiManager.ShowHintMessage("PleaseSelectAnItem");
                return false;
            }
            return true;
        }

        protected override bool DeleteDataInfo()
        {
            // The account named admin is blocked in any letter case; e.g. "Admin" is refused too.
            if(SelectedUserViewModel.Name.ToLower() == "admin")
            {
                // Stores the message key in the base field and then shows it.
                _messageBlockingDelete = "CanNotDeleteAdmin";
                UiManager.ShowHintMessage(_messageBlockingDelete);
                return false;
            }
            // Returns the manager's result, and OnItemDeleting refreshes the list only when this
            // is true.
            return _userManagementManager.Delete(SelectedUserViewModel.Id);
        }

        /// <summary>
        /// Both overrides return true, which turns on device assignment and adding for this view.
        /// </summary>
        public override bool CanAssignDevice => true;

        public override bool CanAdd => true;

        #endregion Protected Properties
    }
}
