/*
 * Sets up a cart-system printer in steps: list the installed printers, search for uninstalled
 * ones, install a downloaded driver, then show the configuration view. The constructor subscribes
 * to the cart printer manager's installed-printer events and requests the list. The search
 * attaches a second pair of events, and both completion and cancel detach them. An uploaded driver
 * must match the selected printer's manufacturer; it is then remembered, downloaded as a zip,
 * installed, and on success the configuration view is shown. Every manager event handler changes
 * view-model state only through MainDispatcher.Invoke.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using System.IO;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class CartSystemPrinterPageViewModel : PrinterSettingBasePageViewModel
    {
        private readonly ICartSystemPrinterManager _cartSystemPrinterManager;
        /// <summary>
        /// Driver from the last upload that passed the manufacturer check; OnRetry reinstalls it
        /// without a new upload, and it stays null until one passes.
        /// </summary>
        private PrinterDrive _printerDrive;
        private readonly IPlatformManager _platformManager;

        public CartSystemPrinterPageViewModel()
        {
            _cartSystemPrinterManager = AppManager.Instance.GetManager<ICartSystemPrinterManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            IsCartPrinter = true;
            // Starts the installed-printer query at once; IsBusy stays true until the completion
            // handler clears it.
            Initialize();
        }

        /// <summary>
        /// Skips the driver download and goes straight to configuration, using the printer name
        /// entered in the driver view and no manufacturer.
        /// </summary>
        public void OnLocalDriveChose()
        {
            PrinterInfo printerInfo = new PrinterInfo()
            {
                Name = PrinterDriveConfigViewModel.PrinterName
            };

            ShowPrinterConfigurationView(printerInfo);
        }

        /// <summary>
        /// After base navigation, if the current content is the configuration view, the generic
        /// submit and test-page commands are hidden and only the cart-specific test-page command
        /// stays visible.
        /// </summary>
        protected override void OnNext(object obj)
        {
            base.OnNext(obj);
            if (Content is PrinterConfigurationViewModel)
            {
                PrinterConfigurationViewModel.IsVisible = false;
                SubmitCommand.IsVisible = false;
                PrintTestPageCommand.IsVisible = false;
                CartSystemPrintTestPageCommand.IsVisible = true;
            }
        }

        protected override void Initialize()
        {
            IsBusy = true;
            // Handlers are attached before the query starts so results raised during
            // GetAllInstalledPrinterInfos are not lost; OnInstalledPrinterFoundCompleted detaches
            // them again.
            _cartSystemPrinterManager.InstalledPrinterFound += OnInstalledPrinterFound;
            _cartSystemPrinterManager.InstalledPrinterFoundCompleted += OnInstalledPrinterFoundCompleted;
            _cartSystemPrinterManager.GetAllInstalledPrinterInfos();
        }

        /// <summary>
        /// Detaching first means results the manager still raises for this search are no longer
        /// added; completion of the search also ends here through
        /// OnUninstalledPrinterFoundCompleted.
        /// </summary>
        protected override void OnCanelSearchUninstalledPrinters(object obj)
        {
            _cartSystemPrinterManager.UninstalledPrinterFound -= OnUninstalledPrinterFound;
            _cartSystemPrinterManager.UninstalledPrinterFoundCompleted -= OnUninstalledPrinterFoundCompleted;
            SearchUninstalledPrintersFinished();
        }

        /// <summary>
        /// When PrinterConfigurationViewModel is null the null-conditional passes a null name; only
        /// a false result produces the "PrintTestPageFail" hint, which is shown on the main
        /// dispatcher.
        /// </summary>
        protected override async void OnPrinterTestPage(object obj)
        {
            var ret = _cartSystemPrinterManager.PrintTestPage(PrinterConfigurationViewModel?.Printer.Name);
            if (!ret)
            {
                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();

                _platformManager.MainDispatcher.Invoke(() =>
                    uiManager.ShowHintMessage("PrintTestPageFail")
                );
            }
        }

        protected override void OnRetry(object obj)
        {
            // Does nothing until a driver has passed the upload check in
            // OnUploadPrinterDriveStarted.
            if (_printerDrive != null)
            {
                InstallPrinterDrive(_printerDrive);
            }
        }

        protected override void OnSearchUninstalledPrinters(object obj)
        {
            // During a search only Cancel stays visible; SearchUninstalledPrintersFinished,
            // reached through cancel or completion, ends the search.
            SearchCommand.IsVisible = false;
            CancelCommand.IsVisible = true;
            PreviousCommand.IsVisible = false;
            CloseCommand.IsVisible = false;
            NextCommand.IsVisible = false;

            SearchPrintersViewModel?.Reset();

            // An empty address is passed for a normal search; the TCP/IP view's address is used
            // only for the other search type and only when that view exists.
            string ipAddress = string.Empty;

            if (!AddPrinterViewModel.IsNormalSearchType && PrinterTcpipViewModel != null)
            {
                ipAddress = PrinterTcpipViewModel.IPAddress;
            }

            // Attached before GetUninstalledPrinters for the same reason as in Initialize, and
            // detached in OnCanelSearchUninstalledPrinters.
            _cartSystemPrinterManager.UninstalledPrinterFound += OnUninstalledPrinterFound;
            _cartSystemPrinterManager.UninstalledPrinterFoundCompleted += OnUninstalledPrinterFoundCompleted;
            _cartSystemPrinterManager.GetUninstalledPrinters(ipAddress);
        }

        protected override async void OnUploadPrinterDriveStarted(object sender, PrinterDrive printerDrive)
        {
            // Rejects a driver whose manufacturer does not fit the selected printer, and a driver
            // with an empty manufacturer always passes. With driver manufacturer "M1": a printer
            // with no manufacturer named "m1 Laser" passes the case-insensitive prefix test, one
            // named "M2 Laser" fails, and a printer with manufacturer "m1" passes the lower-cased
            // comparison.
            if (!string.IsNullOrEmpty(printerDrive.Manufacturer) && string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer) && !SearchPrintersViewModel.SelectedPrinter.Name.StartsWith(printerDrive.Manufacturer, StringComparison.InvariantCultureIgnoreCase)
                || !string.IsNullOrEmpty(printerDrive.Manufacturer) && !string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer) && printerDrive.Manufacturer.ToLower() != SearchPrintersViewModel.SelectedPrinter.Manufacturer.ToLower())
            {
                TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                return;
            }
            // Stored before installing so OnRetry can reuse it if the install fails.
            _printerDrive = printerDrive;
            InstallPrinterDrive(printerDrive);
        }

        private async void InstallPrinterDrive(PrinterDrive printerDrive)
        {
            // Clears any earlier error text; nothing else happens unless the current content is
            // the driver configuration view.
            TaskDetailStatus = string.Empty;
            if (Content is PrinterDriveConfigViewModel)
            {
                // Stays false if the download, port lookup or install throws, so the finally block
                // then takes the failure branch.
                var isInstall = false;
                try
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    // The zip goes into the platform's VCloudFolder, named after the driver, and
                    // the download reports progress to the driver view.
                    var driverZipFile = Path.Combine(platformManager.VCloudFolder, printerDrive.Name + ".zip");
                    await AppManager.Instance.GetManager<IRemoteManagementManager>().GetFileAsync(printerDrive.FileToken, driverZipFile, PrinterDriveConfigViewModel.OnProgress);
                    var portName = GetPrinterPort();
                    isInstall = _cartSystemPrinterManager.InstallPrinterDriver(driverZipFile, printerDrive, portName, PrinterDriveConfigViewModel.PrinterName);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError("InstallPrinterDrive failed ex:" + ex.ToString());
                }
                finally
                {
                    // On success the configuration view gets the entered printer name and the
                    // driver's manufacturer. On failure the progress resets to 0 and Cancel is
                    // swapped for Retry.
                    if (isInstall)
                    {
                        PrinterInfo printerInfo = new PrinterInfo()
                        {
                            Name = PrinterDriveConfigViewModel.PrinterName,
                            Manufacturer = printerDrive.Manufacturer
                        };

                        ShowPrinterConfigurationView(printerInfo);
                    }
                    else
                    {
                        TaskDetailStatus = "InstallPrinterFailed";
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
                // Selects the last listed printer, or null when none was found, then detaches both
                // handlers so a later query starts clean.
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
                // Null results are ignored.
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
                // Completion reuses the cancel path, so handler removal and the end of the search
                // live in one place.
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

        private void ShowPrinterConfigurationView(PrinterInfo printerInfo)
        {
            // The configuration view model is created once and updated in place on later calls, so
            // its state carries over between printers.
            if (PrinterConfigurationViewModel == null)
            {
                PrinterViewModel printerViewModel = new PrinterViewModel(printerInfo);
                PrinterConfigurationViewModel = new PrinterConfigurationViewModel(printerViewModel);
                PrinterConfigurationViewModel.IsVisible = false;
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
            // The submit button turns into the final "Finish" step.
            SubmitCommand.Description = "Finish";
        }
    }
}
