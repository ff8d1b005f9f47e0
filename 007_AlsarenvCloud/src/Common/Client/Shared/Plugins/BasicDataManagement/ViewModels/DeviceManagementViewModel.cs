/*
 * Shows a paged, searchable list of terminal records fetched from IDeviceManagementManager and
 * lets the user add, edit or delete them or reset a terminal's password. Add, edit and reset open
 * modal dialogs whose ClosedRequest is wired to the base's OnModalDialogClosed, so closing any of
 * them reloads the list from page 0. Delete asks for confirmation, calls the manager and then
 * reloads the same way. Delete, edit and reset first check that SelectedTerminalViewModel is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Shared.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Models;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels
{
    public class DeviceManagementViewModel : BasicDataViewModelBase, IDeviceManagementViewModel
    {
        private TerminalModel _selectedTerminalViewModel;
        private ObservableCollection<TerminalModel> _terminalViewModels;
        private IDeviceManagementManager _deviceManager;

        public ButtonCommand ResetPasswordCommand { get; }

        public DeviceManagementViewModel()
        {
            _terminalViewModels = new ObservableCollection<TerminalModel>();
            ResetPasswordCommand = new ButtonCommand(OnResetPassword);
            _deviceManager = AppManager.Instance.GetManager<IDeviceManagementManager>();
        }

        /// <summary>
        /// The user confirms before DeleteDataInfo runs; a false result from the manager leaves the
        /// list as it is and shows no message.
        /// </summary>
        protected override async void OnItemDeleting(object obj)
        {
            if (!HasDataInfoSelected()) return;
            if (UiManager.ShowMessageBox("Warning", TranslateHelper.Translate("DoYouWantDeleteUltrasonicMachine"),
                    MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                bool result = DeleteDataInfo();
                if (result)
                {
                    Logger.WriteUserOperationLog("Deleted the device name-: " + SelectedTerminalViewModel?.Name);
                    UiManager.ShowHintMessage("DeleteSuccess");
                    PageIndex = 0;
                    CanRefresh = true;
                    RefreshDataInfo();
                }
            }
        }

        private bool CanExecuteOperation(object arg)
        {
            return SelectedTerminalViewModel != null;
        }

        private async void OnResetPassword(object obj)
        {
            if (!HasDataInfoSelected()) return;
            // The dialog gets ResetPassword as its callback, which reads
            // SelectedTerminalViewModel's Id at the moment the user submits.
            ResetPasswordDialogViewModel resetPasswordDialogViewModel = new ResetPasswordDialogViewModel(ResetPassword, SelectedTerminalViewModel.Name);
            resetPasswordDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IResetPasswordDialogViewModel>(resetPasswordDialogViewModel);
        }

        private bool ResetPassword(string password)
        {
            return _deviceManager.ResetPassword(SelectedTerminalViewModel.Id, password);
        }

        protected override async void OnAddDataInfo(object o)
        {
            // Adding uses a dialog built with no model; editing passes the selected TerminalModel
            // to the same dialog type.
            AddDeviceDialogViewModel addDialogViewModel = new AddDeviceDialogViewModel() { DialogTitle = "AddDevice" };
            addDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IAddDeviceDialogViewModel>(addDialogViewModel);
        }

        protected override async void OnEditeDataInfo(object o)
        {
            if (!this.HasDataInfoSelected()) return;
            AddDeviceDialogViewModel addDialogViewModel =
                new AddDeviceDialogViewModel(SelectedTerminalViewModel) { DialogTitle = "EditDevice" };
            addDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IAddDeviceDialogViewModel>(addDialogViewModel);
        }

        public ObservableCollection<TerminalModel> TerminalViewModels
        {
            get { return _terminalViewModels; }
        }

        public TerminalModel SelectedTerminalViewModel
        {
            get { return _selectedTerminalViewModel; }
            set
            {
                _selectedTerminalViewModel = value;
                OnPropertyChanged(() => SelectedTerminalViewModel);
            }
        }

        /// <summary>
        /// Fetches one page per call and appends it; the whole body is handed to
        /// PlatformManager.MainDispatcher, so TerminalViewModels is cleared and filled there.
        /// </summary>
        protected override async void RefreshDataInfo()
        {
            PlatformManager.MainDispatcher.Invoke(async () =>
            {
                try
                {
                    Logger.WriteUserOperationLog("query the device data.");
                    // Stops when the last fetch was short and rows are already shown; an empty
                    // list still fetches even with CanRefresh false.
                    if (!CanRefresh && TerminalViewModels.Count != 0) return;
                    IsBusy = true;
                    // Page 0 means a fresh query, so old rows are cleared; later pages are
                    // appended.
                    if (PageIndex == 0)
                    {
                        TerminalViewModels.Clear();
                    }

                    var data = await _deviceManager.FilterData(PageIndex, PageSize, QueryString);
                    var queryData = data?.ToList();
                    // In the inspection version, rows created before InspectionVersionDate are
                    // left out of the display.
                    var models = IsInspectioVersion ? queryData?.Where(c => c.CreateTime >= InspectionVersionDate) : queryData;
                    // A null result from the manager sets CanRefresh back to true so the next
                    // action can retry.
                    if (models == null)
                    {
                        IsBusy = false;
                        CanRefresh = true;
                        return;
                    }
                    // The page-full test uses the unfiltered count, so filtered-out rows still
                    // count toward a full page; e.g. PageSize 30 with 30 rows fetched and 5
                    // filtered gives CanRefresh true and 25 rows added.
                    CanRefresh = queryData.Count == PageSize;
                    TerminalViewModels.AddRange(models);
                    // The next page number follows from rows fetched: a full page advances it by
                    // one. It stays 0 only when the first fetched page is not full.
                    PageIndex = CanRefresh ? PageIndex + 1 : PageIndex;
                    // DataGridRefreshed is raised only when the whole result fit in one short
                    // first page; loads that span several pages do not raise it.
                    if (PageIndex == 0)
                    {
                        OnExamRecordRefresh();
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.WriteLineError("Refresh device data exception :" + ex.Message);
                }
                // Runs after success and after a logged exception alike, clearing the busy flag
                // set above.
                IsBusy = false;
            });
        }

        protected override bool DeleteDataInfo()
        {
            return _deviceManager.Delete(SelectedTerminalViewModel.Id);
        }

        /// <summary>
        /// Shows the hint itself when nothing is selected, so callers only need to return on false.
        /// </summary>
        protected override bool HasDataInfoSelected()
        {
             if (SelectedTerminalViewModel == null)
            {
                UiManager.ShowHintMessage("PleaseSelectAnItem");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Enables editing on this page; CanAdd and CanAssignDevice keep the base value of false.
        /// </summary>
        public override bool CanEdit => true;
    }
}
