/*
 * Drives the user list page: it loads users page by page, tracks the selected user and opens
 * dialogs to add, edit, delete, reset a password or assign devices and features. Every action
 * except add first checks for a selection through HasDataInfoSelected, which shows a hint when
 * nothing is selected. Loading goes through RefreshDataInfo, which runs GetDevice on the main
 * dispatcher. GetDevice appends one page to UserViewModels and advances PageIndex. PageIndex,
 * CanRefresh and the collection are shared state that a successful delete resets to reload from
 * the first page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Controls;
using Alsaren.vCloud.Common.Client.Shared.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    public class UserManagementViewModel : BasicDataViewModelBase, IUserManagementViewModel
    {
        #region data
        private UserModel _selectedUserModel;
        private ObservableCollection<UserModel> _userViewModels;
        private IUserManagementManger _userManagementManager;
        #endregion
        #region public function

        public override bool CanAssignDevice => true;
        public ButtonCommand ResetPasswordCommand { get; }
        public ButtonCommand AssignFeatureCommand { get; }
        public ButtonCommand AssignDeviceCommand { get; }

        /// <summary>
        /// Adding is turned off in the inspection version; the flag is read from the configuration
        /// manager on each access.
        /// </summary>
        public override bool CanAdd => !AppManager.Instance.GetManager<IClientConfigurationManager>().IsInspectionVersion;

        public UserManagementViewModel()
        {
            ResetPasswordCommand = new ButtonCommand(OnResetPassword, string.Empty);
            AssignFeatureCommand = new ButtonCommand(OnAssingFeature, string.Empty);
            AssignDeviceCommand = new ButtonCommand(OnAssignDevice, string.Empty);
            _userViewModels = new ObservableCollection<UserModel>();
            // The manager is fetched once and reused for queries, deletion and password resets.
            _userManagementManager = AppManager.Instance.GetManager<IUserManagementManger>();
        }
        #endregion

        protected override async void OnItemDeleting(object obj)
        {
            if (!HasDataInfoSelected()) return;

            // Deletion goes ahead only on an explicit Yes. After success the list is reset to page
            // 0 with CanRefresh set, so GetDevice clears the rows and reloads from the start.
            if (UiManager.ShowMessageBox("Warning", TranslateHelper.Translate("DoYouWantDeleteUser"), MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                var result = DeleteDataInfo();
                if (result)
                {
                    UiManager.ShowHintMessage("DeleteSuccess");
                    // The null-conditional keeps a cleared selection from throwing while the log
                    // line is built.
                    Logger.WriteUserOperationLog("Delete a user named" + SelectedUserViewModel?.Name);
                    PageIndex = 0;
                    CanRefresh = true;
                    RefreshDataInfo();
                }
            }
        }

        private async void OnAssignDevice(object obj)
        {
            if (!HasDataInfoSelected()) return;

            // Device and feature assignment open the same dialog type and differ only in
            // DialogTitle.
            var assignDependenciesViewModel = new AssignDependenciesDialogViewModel(SelectedUserViewModel.Id,
                                                                                    SelectedUserViewModel.Name)
                                                  {
                                                      DialogTitle = "AssignDevice",
                                                  };
            // OnModalDialogClosed is attached before the dialog is shown, so it is already in
            // place when the dialog closes.
            assignDependenciesViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IAssignDependenciesDialogViewModel>(assignDependenciesViewModel);
        }

        private async void OnAssingFeature(object obj)
        {
            if (!HasDataInfoSelected()) return;

            var assignDependenciesViewModel = new AssignDependenciesDialogViewModel(SelectedUserViewModel.Id,
                                                                                    SelectedUserViewModel.Name)
                                                  {
                                                      DialogTitle = "AssignFeature"
                                                  };
            assignDependenciesViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IAssignDependenciesDialogViewModel>(assignDependenciesViewModel);
        }

        private async void OnResetPassword(object obj)
        {
            if (!HasDataInfoSelected()) return;

            // The dialog receives ResetPassword as a callback; the callback reads
            // SelectedUserViewModel when it is invoked, not when the dialog opens.
            var resetPasswordDialogViewModel = new ResetPasswordDialogViewModel(ResetPassword, SelectedUserViewModel.Name);
            resetPasswordDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IResetPasswordDialogViewModel>(resetPasswordDialogViewModel);
        }

        private bool ResetPassword(string password)
        {
            return _userManagementManager.ResetPassword(SelectedUserViewModel.Id, password);
        }
        #region Public method

        public ObservableCollection<UserModel> UserViewModels => _userViewModels;

        public UserModel SelectedUserViewModel
        {
            get => _selectedUserModel;

            set
            {
                _selectedUserModel = value;
                OnPropertyChanged(() => SelectedUserViewModel);
            }
        }

        protected override async void RefreshDataInfo()
        {
            // GetDevice is started on the main dispatcher because it changes the observable
            // collection and the busy state.
            PlatformManager.MainDispatcher.Invoke(async () => { await GetDevice(); });
        }

        protected override async void OnEditeDataInfo(object obj)
        {
            if (!HasDataInfoSelected()) return;

            // Editing passes the selected model with the title EditUser; adding below passes no
            // model and uses AddUser.
            var userDetailInfo = new UserDetailDialogViewModel(SelectedUserViewModel) { DialogTitle = "EditUser" };
            userDetailInfo.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IUserDetailDialogViewModel>(userDetailInfo);
        }

        protected override async void OnAddDataInfo(object obj)
        {
            var userDetailInfo = new UserDetailDialogViewModel { DialogTitle = "AddUser" };
            Logger.WriteUserOperationLog("Execute add user operation");
            userDetailInfo.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IUserDetailDialogViewModel>(userDetailInfo);
        }

        protected override bool HasDataInfoSelected()
        {
            if (SelectedUserViewModel == null)
            {
                UiManager.ShowHintMessage("PleaseSelectAnItem");
                return false;
            }
            return true;
        }

        protected override bool DeleteDataInfo()
        {
            // The account named admin, in any letter case, cannot be deleted, and Name must be
            // non-null for this check. The message key is stored in _messageBlockingDelete before
            // it is shown.
            if (SelectedUserViewModel.Name.ToLower() == "admin")
            {
                _messageBlockingDelete = "CanNotDeleteAdmin";
                UiManager.ShowHintMessage(_messageBlockingDelete);
                return false;
            }
            return _userManagementManager.Delete(SelectedUserViewModel.Id);
        }
        #endregion

        #region private method

        private async System.Threading.Tasks.Task GetDevice()
        {
            try
            {
                // Skips the query when the last page came back short and rows are already loaded;
                // an empty list is always queried.
                if (!CanRefresh && UserViewModels.Count != 0)
                {
                    return;
                }

                Logger.WriteUserOperationLog("Query the user data.");
                IsBusy = true;
                // Page 0 means a fresh load, so earlier rows are cleared before new ones are
                // appended.
                if (PageIndex == 0)
                {
                    UserViewModels.Clear();
                }
                var queryData = (await _userManagementManager.FilterData(PageIndex, PageSize, QueryString)).ToList();
                // In the inspection version, only users created on or after InspectionVersionDate
                // are kept.
                var models = IsInspectioVersion ? queryData.Where(c => c.CreateTime >= InspectionVersionDate) : queryData;
                // When the plain query keeps nothing, the same query is repeated with QueryString
                // DES-encrypted through ConfigCrypter, and that result replaces the first.
                if (models.Count() == 0)
                {
                    queryData = (await _userManagementManager.FilterData(PageIndex, PageSize, new Alsaren.IUS.Common.Configuration.ConfigCrypter().EncryptDES(QueryString))).ToList();
                    models = IsInspectioVersion ? queryData.Where(c => c.CreateTime >= InspectionVersionDate) : queryData;
                }
                if (models == null)
                {
                    IsBusy = false;
                    CanRefresh = true;
                    return;
                }
                // A full page, counted before the text filter below, means another page may
                // follow. For example, with PageSize 20, a page of 20 rows sets CanRefresh true
                // and a page of 13 rows sets it false.
                CanRefresh = models.Count() == this.PageSize;
                // Only rows whose Name, FullName or Phone contains QueryString are added, and the
                // match is case-sensitive; QueryString and those three values must be non-null for
                // Contains.
                UserViewModels.AddRange(models.Where(c => c.Name.Contains(QueryString)
                || c.FullName.Contains(QueryString) || c.Phone.Contains(QueryString)));
                // The next page index follows from the loaded count by integer division: with
                // PageSize 20, both 40 rows and 45 rows give PageIndex 2.
                PageIndex = UserViewModels.Count / PageSize;
                if (PageIndex == 0)
                {
                    OnExamRecordRefresh();
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; IsBusy is still reset by the line after
                // the catch.
                Logger.WriteLineError("Refresh user data exception :" + ex.Message);
            }
            IsBusy = false;
        }
        #endregion
    }
}
