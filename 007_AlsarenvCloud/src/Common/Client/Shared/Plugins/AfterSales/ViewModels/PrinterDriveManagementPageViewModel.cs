/*
 * Lists printer drivers through the shared base page, with search, refresh, upload and delete. It
 * loads with empty search text on construction, and refresh, and a finished upload, reload the
 * list with the current search bar text. Delete is visible only while a driver is selected. After
 * confirmation it deletes the driver on the server and then removes it from the list. IsBusy is
 * raised around search and delete.
 */
using System;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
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
        /// Delete starts hidden because nothing is selected yet, and the initial load uses empty
        /// search text.
        /// </summary>
        public PrinterDriveManagementPageViewModel()
        {
            _printerDriveManager = AppManager.Instance.GetManager<IPrinterDriveManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            PrimarySearchBar = new PrimarySearchBarViewModel(OnSearchCommand);
            RefreshCommand = new ButtonCommand(OnRefreshCommand, "Refresh");
            UploadCommand = new ButtonCommand(OnUploadCommand, "Upload");

            DeleteCommand = new ButtonCommand(OnDeleteCommand, "Delete")
            {
                IsVisible = false
            };

            RefreshDataAsync(string.Empty);
        }

        /// <summary>
        /// Called by the base class when the selection changes, so Delete is shown exactly while a
        /// driver is selected.
        /// </summary>
        protected override void OnSelectedPrinterDriveChanged()
        {
            DeleteCommand.IsVisible = SelectPrinterDrive != null;
        }

        private async void OnDeleteCommand(object obj)
        {
            try
            {
                IsBusy = true;

                // No owner page is passed here, unlike the patch page's delete.
                var result = await _uiManager.ShowMessageBoxAsync("DeleteDriver", "DeleteDriverMessage", MessageBoxButtonEnum.YesNo, null, "Cancel", "OK");
                if (result == MessageBoxResult.Yes)
                {
                    // The list changes only after the server reports success; after a failure the
                    // driver stays listed and selected.
                    var success = await _printerDriveManager.DeletePrinterDriveAsync(SelectPrinterDrive.Id);
                    if (success)
                    {
                        PrinterDrives.Remove(SelectPrinterDrive);
                        SelectPrinterDrive = null;
                        _uiManager.ShowHintMessage("DeleteDriverSuccess");
                    }
                    else
                    {
                        _uiManager.ShowHintMessage("DeleteDriverFailed");
                    }
                };
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Delete [rinter drive error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnSearchCommand()
        {
            try
            {
                IsBusy = true;

                // The search bar text is passed through as it is, including null.
                await PrinterDriveManager.GetPrinterDrivesAsync(0, PrimarySearchBar.SearchBarText);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Search printer drive error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void OnUploadCommand(object obj)
        {
            var pageViewModel = new UploadPrinterDrivePageViewModel();

            try
            {
                // The handler is attached only while the upload page's await is pending and is
                // removed in finally, so only success events raised in that window trigger a
                // refresh.
                pageViewModel.UploadPrinterDriveSucessEvent += OnUploadPrinterDriveSucess;

                await UiManager.ShowPageAsync<IUploadPrinterDrivePageViewModel>(pageViewModel);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Open UploadPrinterDrivePageViewModel error:{ex}");
            }
            finally
            {
                pageViewModel.UploadPrinterDriveSucessEvent -= OnUploadPrinterDriveSucess;
            }
        }

        private void OnUploadPrinterDriveSucess(object sender, EventArgs e)
        {
            // Reloads with the current search text, so the new driver appears only if it matches
            // the active filter.
            RefreshDataAsync(PrimarySearchBar.SearchBarText);
        }

        private void OnRefreshCommand(object obj)
        {
            RefreshDataAsync(PrimarySearchBar.SearchBarText);
        }
    }
}
