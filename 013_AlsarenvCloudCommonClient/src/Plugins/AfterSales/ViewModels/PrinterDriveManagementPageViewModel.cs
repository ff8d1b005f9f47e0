/*
 * Page listing the uploaded printer drivers, with search, refresh, upload and delete. The
 * constructor starts a load with an empty filter. Refresh and a successful upload reload the list
 * using the current search text. Delete is visible only while a driver is selected; it asks for
 * confirmation, calls the manager and removes the entry from the list on success. IsBusy is raised
 * around both delete and search and cleared in finally.
 */
using System;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class PrinterDriveManagementPageViewModel : AbstractPrinterDrivesPageViewModel, IPrinterDriveManagementPageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IPrinterDriveManager _printerDriveManager;
        public PrimarySearchBarViewModel PrimarySearchBar { get; }

        public ButtonCommand UploadCommand { get; }
        public ButtonCommand RefreshCommand { get; }
        public ButtonCommand DeleteCommand { get; }

        /// <summary>
        /// The initial load is not awaited, so the constructor returns before any data arrives.
        /// </summary>
        public PrinterDriveManagementPageViewModel()
        {
            _printerDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearchCommand);
            RefreshCommand = new ButtonCommand(OnRefreshCommand, "Refresh");
            UploadCommand = new ButtonCommand(OnUploadCommand, "Upload");
            DeleteCommand = new ButtonCommand(OnDeleteCommand, "Delete") { IsVisible = false };
            RefreshDataAsync(string.Empty);
        }

        /// <summary>
        /// Hook called by the base class; it ties the Delete button to whether a driver is
        /// selected.
        /// </summary>
        protected override void OnSelectedPrinterDriveChanged()
        {
            DeleteCommand.IsVisible = SelectPrinterDrive != null;
        }

        /// <summary>
        /// IsBusy is set before the confirmation dialog, so the page stays busy while the dialog is
        /// open.
        /// </summary>
        private async void OnDeleteCommand(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await _uiManager.ShowMessageBoxAsync("DeleteDriver", "DeleteDriverMessage", MessageBoxButtonEnum.OkCancel, negativeText: "Cancel", positiveText: "OK");
                if (result == MessageBoxResult.OK)
                {
                    // Only the manager's true result changes the list; false leaves it intact and
                    // shows a failure hint.
                    if (await _printerDriveManager.DeletePrinterDriveAsync(SelectPrinterDrive.Id))
                    {
                        //Delete UI
                        PrinterDrives.Remove(SelectPrinterDrive);
                        // The entry is removed while it is still selected, because Remove uses the
                        // current selection.
                        SelectPrinterDrive = null;
                        _uiManager.ShowHintMessage("DeleteDriverSuccess");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("DeleteDriverFailed");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Delete [rinter drive error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Queries the first page (index 0) with the text typed in the search bar.
        /// </summary>
        private async void OnSearchCommand()
        {
            try
            {
                IsBusy = true;
                await PrinterDriveManager.GetPrinterDrivesAsync(0, PrimarySearchBar.SearchBarText);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Search printer drive error:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The success handler is attached only for the life of the upload page and is detached in
        /// finally, so a page instance does not trigger later refreshes.
        /// </summary>
        private async void OnUploadCommand(object obj)
        {
            var pageViewModel = new UploadPrinterDrivePageViewModel();
            try
            {
                pageViewModel.UploadPrinterDriveSucessEvent += OnUploadPrinterDriveSucess;
                await UiManager.ShowPageAsync<IUploadPrinterDrivePageViewModel>(pageViewModel);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Open UploadPrinterDrivePageViewModel error:{e}");
            }
            finally
            {
                pageViewModel.UploadPrinterDriveSucessEvent -= OnUploadPrinterDriveSucess;
            }
        }

        /// <summary>
        /// Reloads with the current search text so the active filter is kept after an upload.
        /// </summary>
        private void OnUploadPrinterDriveSucess(object sender, global::System.EventArgs e)
        {
            RefreshDataAsync(PrimarySearchBar.SearchBarText);
        }

        private void OnRefreshCommand(object obj)
        {
            RefreshDataAsync(PrimarySearchBar.SearchBarText);
        }
    }
}
