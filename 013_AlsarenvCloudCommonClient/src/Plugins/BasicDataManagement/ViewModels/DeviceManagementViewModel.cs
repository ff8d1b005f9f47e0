using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Models;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Client.Enums;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels
{
    /// <summary>
    /// Lists scanners page by page, with add, edit, delete and password reset on the selected row.
    /// </summary>
    public class DeviceManagementViewModel : BasicDataViewModelBase, IDeviceManagementViewModel
    {
        /// <summary>
        /// The selected terminal view model
        /// </summary>
        private TerminalModel _selectedTerminalViewModel;
        /// <summary>
        /// The terminal view models
        /// </summary>
        private ObservableCollection<TerminalModel> _terminalViewModels;
        /// <summary>
        /// The device manager
        /// </summary>
        private IDeviceManagementManager _deviceManager;

       
        /// <summary>
        /// Gets the reset password command.
        /// </summary>
        /// <value>The reset password command.</value>
        public ButtonCommand ResetPasswordCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManagementViewModel"/> class.
        /// </summary>
        public DeviceManagementViewModel()
        {
            _terminalViewModels = new ObservableCollection<TerminalModel>();
            this.ResetPasswordCommand = new ButtonCommand(this.OnResetPassword);
            _deviceManager = AppManager.Instance.GetManager<IDeviceManagementManager>();
        }

        /// <summary>
        /// Event on examination item deleting
        /// </summary>
        /// <param name="obj"> </param>
        protected override async void OnItemDeleting(object obj)
        {
            if (!HasDataInfoSelected())
            {
                return;
            }

            // Deletes only after the user answers Yes; a failed delete shows no message and leaves
            // the list unchanged.
            if (UiManager.ShowMessageBox("Warning", TranslateHelper.Translate("DoYouWantDeleteUltrasonicMachine"), MessageBoxButtonEnum.YesNo)==MessageBoxResult.Yes)
            {
                if (DeleteDataInfo())
                {
                    // The name is read before the refresh below, which can clear the list and the
                    // selection.
                    Logger.WriteUserOperationLog("Deleted the device name-: " + SelectedTerminalViewModel?.Name, "");
                    UiManager.ShowHintMessage("DeleteSuccess");
                    PageIndex = 0;
                    CanRefresh = true;
                    RefreshDataInfo();
                }
            }
        }


        public bool IsVisibility
        {
            get
            {
               // Hidden in the all-in-one build.
               return !IsAllInone;
            }
        }
        /// <summary>
        /// Determines whether this instance can execute operation the specified argument.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns><c>true</c> if this instance can execute operation the specified argument; otherwise, <c>false</c>.</returns>
        private bool CanExecuteOperation(object arg)
        {
            return this.SelectedTerminalViewModel != null;
        }


        /// <summary>
        /// Called when [reset password].
        /// </summary>
        /// <param name="obj">The object.</param>
        private async void OnResetPassword(object obj)
        {
            if (!HasDataInfoSelected())
            {
                return;
            }
            // The callback resets whichever terminal is selected at the moment of submit, not at
            // the moment the dialog opens.
            var resetPasswordDialogViewModel = new ResetPasswordDialogViewModel(ResetPassword, SelectedTerminalViewModel.Name);
            resetPasswordDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IResetPasswordDialogViewModel>(resetPasswordDialogViewModel);
        }

        /// <summary>
        /// Resets the password.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns><c>true</c> if the password was reset, <c>false</c> otherwise.</returns>
        private bool ResetPassword(string password)
        {
            // Reads the selection when the dialog submits; a null selection at that point throws.
            return _deviceManager.ResetPassword(SelectedTerminalViewModel.Id, password);
        }

        /// <summary>
        /// Called when [add data information].
        /// </summary>
        /// <param name="o">The object.</param>
        protected override async void OnAddDataInfo(object o)
        {
            var addDeviceDialogViewModel = new AddDeviceDialogViewModel { DialogTitle = "AddDevice" };
            addDeviceDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IAddDeviceDialogViewModel>(addDeviceDialogViewModel);
        }



        /// <summary>
        /// Called when [edite data information].
        /// </summary>
        /// <param name="o">The object.</param>
        protected override async void OnEditeDataInfo(object o)
        {
            if (!HasDataInfoSelected())
            {
                return;
            }
            // The selected terminal is passed in, so the same dialog serves both add and edit,
            // told apart by its title.
            var addDeviceDialogViewModel = new AddDeviceDialogViewModel(SelectedTerminalViewModel) { DialogTitle = "EditDevice" };
            addDeviceDialogViewModel.ClosedRequest += OnModalDialogClosed;
            await UiManager.ShowPageAsync<IAddDeviceDialogViewModel>(addDeviceDialogViewModel);
        }

        /// <summary>
        /// Gets the terminal view models.
        /// </summary>
        /// <value>The terminal view models.</value>
        public ObservableCollection<TerminalModel> TerminalViewModels
        {
            get { return _terminalViewModels; }
        }
           

        /// <summary>
        /// Gets or sets the selected terminal view model.
        /// </summary>
        /// <value>The selected terminal view model.</value>
        public TerminalModel SelectedTerminalViewModel
        {
            get
            {
                return _selectedTerminalViewModel;
            }
            set
            {
                _selectedTerminalViewModel = value;
                OnPropertyChanged(() => SelectedTerminalViewModel);
            }
        }

        /// <summary>
        /// Refreshes the data information.
        /// </summary>
        protected override async void RefreshDataInfo()
        {
            // The list is changed on the main dispatcher because it is bound to the view.
            PlatformManager.MainDispatcher.Invoke(async () =>
               {
                   try
                   {
                       Logger.WriteUserOperationLog("query the device data.", "");
                       // Once the previous page came back short, further calls do nothing until
                       // CanRefresh is set again, unless the list is empty.
                       if (!CanRefresh && this.TerminalViewModels.Count != 0)
                       {
                           return;
                       }

                       IsBusy = true;
                       // Page zero starts a fresh list; other pages are appended to what is
                       // already there.
                       if (PageIndex == 0)
                       {
                           this.TerminalViewModels.Clear();
                       }
                        IList<TerminalModel> terminalModels = await _deviceManager.FilterData(PageIndex, PageSize, QueryString);
                       var terminalList = terminalModels?.ToList();
                       // In the inspection build, rows older than InspectionVersionDate are
                       // removed after paging, so a page can hold fewer than PageSize rows.
                       var devices = IsInspectioVersion ? terminalList?.Where(c => c.CreateTime >= InspectionVersionDate) : terminalList;
                       if (devices == null)
                       {
                           IsBusy = false; CanRefresh = true;
                           return;
                       }
                       // A page is treated as full when the server returned PageSize rows, before
                       // filtering; a short page stops further loading.
                       CanRefresh = terminalList.Count == PageSize;
                       this.TerminalViewModels.AddRange(devices);
                       // A full fetched page advances the next page index by one; a short one
                       // leaves it.
                       PageIndex = CanRefresh ? PageIndex + 1 : PageIndex;
                       if (PageIndex == 0)
                       {
                           // The refresh event fires only while the first fetched page was not
                           // full, such as on a short first load.
                           this.OnExamRecordRefresh();
                       }
                   }
                   catch (Exception ex)
                   {
                       Logger.WriteLineError($"Refresh device data exception :" + ex.Message);
                   }

                   // Runs after both success and a caught error, so the busy indicator is always
                   // cleared; the early return on CanRefresh skips it but never set it.
                   IsBusy = false;
               });
        }

        /// <summary>
        /// Deletes the data information.
        /// </summary>
        /// <returns><c>true</c> if deleted successfully, <c>false</c> otherwise.</returns>
        protected override bool DeleteDataInfo()
        {
            return _deviceManager.Delete(SelectedTerminalViewModel.Id);
        }

        /// <summary>
        /// Datas the grid exam record selection changed handler.
        /// </summary>
        protected override bool HasDataInfoSelected()
        {
            // Shows a hint as well as returning false, so callers can simply return.
            if (SelectedTerminalViewModel == null)
            {
                UiManager.ShowHintMessage("PleaseSelectAnItem");
                return false;
            }

            return true;
        }

        public override bool CanEdit
        {
            get
            {
                // Editing is always offered, while CanAdd and CanAssignDevice keep the false from
                // the base class.
                return true;
            }
        }


    }
}
