/*
 * Runs the cart-system printer setup wizard: it lists installed printers, searches for uninstalled
 * ones, installs a downloaded driver and then opens the printer configuration step. Each manager
 * request is paired with event handlers that are subscribed just before the request and removed
 * when the matching "completed" event fires or the user cancels. All manager events are marshalled
 * onto the main dispatcher before they touch view-model collections. The current wizard step lives
 * in the inherited Content property, and each step change sets which commands are visible.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    internal class CartSystemPrinterPageViewModel : PrinterSettingBasePageViewModel
    {
        private readonly ICartSystemPrinterManager _cartSystemPrinterManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Last driver that passed the manufacturer checks in OnUploadPrinterDriveStarted. OnRetry
        /// reinstalls it, and while it is null a retry does nothing.
        /// </summary>
        private PrinterDrive _printerDrive;


        public CartSystemPrinterPageViewModel()
        {
            _cartSystemPrinterManager = AppManager.Instance.GetManager<ICartSystemPrinterManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            IsCartPrinter = true;

            // Initialize is a virtual override that uses _cartSystemPrinterManager, so both
            // manager fields must be assigned before this call.
            Initialize();

        }


        /// <summary>
        /// Skips the download and install steps and goes straight to configuration, using the
        /// printer name typed in the driver config step.
        /// </summary>
        public void OnLocalDriveChose()
        {
            var printerInfo = new PrinterInfo
            {
                Name = PrinterDriveConfigViewModel.PrinterName
            };
            ShowPrinterConfigurationView(printerInfo);
        }

        protected override void OnNext(object obj)
        {
            base.OnNext(obj);
            // Runs after the base class has moved the step. On reaching configuration it swaps the
            // generic submit and test commands for the cart-specific test command.
            if (Content is PrinterConfigurationViewModel)
            {
                PrinterConfigurationViewModel.IsVisible = false;
                SubmitCommand.IsVisible = false;
                PrintTestPageCommand.IsVisible = false;
                CartSystemPrintTestPageCommand.IsVisible = true;
            }
        }

        /// <summary>
        /// IsBusy stays true until OnInstalledPrinterFoundCompleted clears it. The handlers are
        /// attached before the request so that results raised during the call are not lost.
        /// </summary>
        protected override void Initialize()
        {
            IsBusy = true;
            _cartSystemPrinterManager.InstalledPrinterFound += OnInstalledPrinterFound;
            _cartSystemPrinterManager.InstalledPrinterFoundCompleted += OnInstalledPrinterFoundCompleted;
            _cartSystemPrinterManager.GetAllInstalledPrinterInfos();
        }

        /// <summary>
        /// Also reached from OnUninstalledPrinterFoundCompleted. Every search adds one more
        /// subscription, so removing both handlers here keeps later searches from receiving each
        /// result twice.
        /// </summary>
        protected override void OnCanelSearchUninstalledPrinters(object obj)
        {
            _cartSystemPrinterManager.UninstalledPrinterFound -= OnUninstalledPrinterFound;
            _cartSystemPrinterManager.UninstalledPrinterFoundCompleted -= OnUninstalledPrinterFoundCompleted;

            SearchUninstalledPrintersFinished();
        }

        protected override async void OnPrinterTestPage(object obj)
        {
            // Passes a null name when no configuration view has been created yet. The manager
            // reports failure as false rather than by throwing.
            var success = _cartSystemPrinterManager.PrintTestPage(PrinterConfigurationViewModel?.Printer.Name);
            if (!success)
            {
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    uiManager.ShowHintMessage("PrintTestPageFail");
                });
            }
        }

        protected override void OnRetry(object obj)
        {
            if (_printerDrive != null)
            {
                InstallPrinterDrive(_printerDrive);
            }
        }

        /// <summary>
        /// Sets the commands for a running search, where only Cancel is shown, then starts a search
        /// whose results arrive through OnUninstalledPrinterFound.
        /// </summary>
        protected override void OnSearchUninstalledPrinters(object obj)
        {
            SearchCommand.IsVisible = false;
            CancelCommand.IsVisible = true;
            PreviousCommand.IsVisible = false;
            CloseCommand.IsVisible = false;
            NextCommand.IsVisible = false;
            SearchPrintersViewModel?.Reset();
            var ip = string.Empty;
            // The IP address is used only for a non-normal (TCP/IP) search that has an address
            // view. A normal search leaves ip empty.
            if (!AddPrinterViewModel.IsNormalSearchType && PrinterTcpipViewModel != null)
            {
                ip = PrinterTcpipViewModel.IPAddress;
            }
            _cartSystemPrinterManager.UninstalledPrinterFound += OnUninstalledPrinterFound;
            _cartSystemPrinterManager.UninstalledPrinterFoundCompleted += OnUninstalledPrinterFoundCompleted;
            _cartSystemPrinterManager.GetUninstalledPrinters(ip);

        }

        /// <summary>
        /// Rejects a driver whose manufacturer does not fit the selected printer. If the printer
        /// has no manufacturer, its name must begin with the driver's manufacturer, ignoring case,
        /// so driver "HP" accepts "hp LaserJet". If both have one, they must be equal, ignoring
        /// case. A driver with no manufacturer is always accepted.
        /// </summary>
        protected override async void OnUploadPrinterDriveStarted(object sender, PrinterDrive printerDrive)
        {
            if (!string.IsNullOrEmpty(printerDrive.Manufacturer) && 
                string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer) && 
                !SearchPrintersViewModel.SelectedPrinter.Name.StartsWith(printerDrive.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
            {
                TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                return;
            }

            if (!string.IsNullOrEmpty(printerDrive.Manufacturer)&&
                !string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer) &&  
                printerDrive.Manufacturer.ToLower() != SearchPrintersViewModel.SelectedPrinter.Manufacturer.ToLower())
            {
                TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                return;
            }

            // Stored before installing so that OnRetry can repeat this install after a failure.
            _printerDrive = printerDrive;
            InstallPrinterDrive(printerDrive);
        }

        /// <summary>
        /// Acts only while the driver config step is shown. It downloads the driver zip, named
        /// after the driver, into VCloudFolder with progress reporting, then installs it on the
        /// current port under the typed printer name. Any exception is logged and leaves isInstall
        /// false, so the finally block shows the retry state. On success the new printer gets the
        /// driver's manufacturer.
        /// </summary>
        private async void InstallPrinterDrive(PrinterDrive printerDrive)
        {
            // Clears the mismatch or failure status from a previous attempt before retrying.
            TaskDetailStatus = string.Empty;
            if (Content is PrinterDriveConfigViewModel)
            {
                var isInstall = false;
                try
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    var driverZipFile = global::System.IO.Path.Combine(platformManager.VCloudFolder, printerDrive.Name + ".zip");
                    var remoteManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
                    await remoteManager.GetFileAsync(printerDrive.FileToken, driverZipFile, PrinterDriveConfigViewModel.OnProgress);

                    var printerPort = GetPrinterPort();
                    isInstall = _cartSystemPrinterManager.InstallPrinterDriver(driverZipFile, printerDrive, printerPort, PrinterDriveConfigViewModel.PrinterName);
                }

                catch (Exception ex)
                {
                    Logger.WriteLineError("InstallPrinterDrive failed ex:" + ex.ToString());
                }
                finally
                {
                    if (isInstall)
                    {
                        var installedPrinter = new PrinterInfo
                        {
                            Name = PrinterDriveConfigViewModel.PrinterName,
                            Manufacturer = printerDrive.Manufacturer
                        };
                        ShowPrinterConfigurationView(installedPrinter);
                    }
                    else
                    {
                        TaskDetailStatus = "InstallPrinterFailed";
                        // Resets the progress bar and swaps Cancel for Retry, which calls OnRetry.
                        PrinterDriveConfigViewModel.Percent = 0;
                        CancelCommand.IsVisible = false;
                        RetryCommand.IsVisible = true;
                    }
                }
            }
        }


        private void OnInstalledPrinterFoundCompleted(object sender, EventArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // Selects the last printer reported, or null if none was found. The handlers are
                // then removed because installed printers are listed only once, from Initialize.
                InstalledPrintersViewModel.SelectedPrinter = InstalledPrintersViewModel.Printers.LastOrDefault();
                _cartSystemPrinterManager.InstalledPrinterFound -= OnInstalledPrinterFound;
                _cartSystemPrinterManager.InstalledPrinterFoundCompleted -= OnInstalledPrinterFoundCompleted;
                IsBusy = false;
            });
        }

        private void OnInstalledPrinterFound(object sender, PrinterInfo e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // Null results are skipped. Each printer found is added on the UI thread.
                if (e != null)
                {
                    InstalledPrintersViewModel.AddPrinter(e);
                }
            });
        }

        private void OnUninstalledPrinterFoundCompleted(object sender, object e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // Completion takes the same path as a user cancel, which unsubscribes the handlers
                // and finishes the search.
                OnCanelSearchUninstalledPrinters(null);
            });
        }

        private void OnUninstalledPrinterFound(object sender, PrinterInfo e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                if (e != null)
                {
                    SearchPrintersViewModel?.AddPrinter(e);
                }
            });
        }

        /// <summary>
        /// The configuration view model is created once, hidden, and reused through Update on later
        /// calls, so a second install keeps the same instance. Then it makes that view the current
        /// step and labels Submit "Finish".
        /// </summary>
        private void ShowPrinterConfigurationView(PrinterInfo printerInfo)
        {
            if (PrinterConfigurationViewModel == null)
            {
                var printerViewModel = new PrinterViewModel(printerInfo);
                PrinterConfigurationViewModel = new PrinterConfigurationViewModel(printerViewModel)
                {
                    IsVisible = false
                };
            }
            else
            {
                PrinterConfigurationViewModel.Update(printerInfo);
            }
            Content = PrinterConfigurationViewModel;
            NextCommand.IsVisible = false;
            SubmitCommand.IsVisible = true;
            CloseCommand.IsVisible = false;
            PreviousCommand.IsVisible = false;
            CartSystemPrintTestPageCommand.IsVisible = true;
            SubmitCommand.Description = "Finish";
        }

    }
}
