/*
 * Manages printers on a remote terminal by turning each user action into one command on a shared
 * ExecutePrinterSettingTask. The actions are listing installed printers, searching for uninstalled
 * ones, installing a driver, saving page settings, printing a test page and deleting a printer.
 * Each action packs its inputs as named string parameters and passes them through ExecuteCommand,
 * which only starts the task. Results come back through the task's StateChanged event, and
 * OnTaskStateChanged branches first on TaskStatus and then on DetailType to fill child view
 * models, set status text and toggle command visibility. The task instance, the _isCancelling flag
 * and the last uploaded driver are shared by all actions, and every event hooked in the
 * constructor is unhooked in DoDispose.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client.Interfaces.Data;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Resources;
using Alsaren.IUS.Common.Client.Languages;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// Printer-setting page bound to one terminal, whose connection state gates every command.
    /// </summary>
    internal class PrinterSettingPageViewModel : PrinterSettingBasePageViewModel, IPrinterSettingPageViewModel
    {

        private readonly IvCloudClientManager _cloudClientManager;
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// One task object is reused for every command, so its TaskStatus and DetailType always
        /// describe the most recently started command.
        /// </summary>
        private readonly ExecutePrinterSettingTask _executePrinterSettingTask;
        private readonly UltrasonicMachineViewModel _ultrasonicMachineViewModel;
        /// <summary>
        /// Last driver package passed to OnUploadPrinterDriveStarted; OnRetry installs it again.
        /// </summary>
        private PrinterDrive _printerDrive;
        /// <summary>
        /// Set when the task reports Canceling and cleared on Canceled, Finished or Failed; while
        /// set, CanExecute rejects new commands and CancelCurrentTask does nothing.
        /// </summary>
        private bool _isCancelling;
  
        /// <summary>
        /// StateChanged is subscribed before Initialize runs, so the installed-printer result it
        /// requests is handled. If either connection check fails, Initialize only shows a hint and
        /// the list stays empty.
        /// </summary>
        public PrinterSettingPageViewModel(UltrasonicMachineViewModel ultrasonicMachineViewModel)
        {
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _cloudClientManager.AccountRelogining += OnAccountRelogining;
            _cloudClientManager.AccountRelogin += OnAccountRelogin;

            _ultrasonicMachineViewModel = ultrasonicMachineViewModel;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnected;
            _executePrinterSettingTask = new ExecutePrinterSettingTask(ultrasonicMachineViewModel.Terminal);
            _executePrinterSettingTask.StateChanged += OnTaskStateChanged;
            InstalledPrintersViewModel.SelectedPrinterChanged += OnSelectedPrinterChanged;
            Initialize();
        }

        /// <summary>
        /// Delete is shown only when the selected item is a PrinterViewModel; any other item type
        /// hides it.
        /// </summary>
        private void OnSelectedPrinterChanged(object sender, PrinterItemViewModel e)
        {
            DeleteCommand.IsVisible = e is PrinterViewModel;
        }

        /// <summary>
        /// Unlike the other actions this does not call CanExecute first. printerName is null when
        /// the selection is not a PrinterViewModel. The result arrives in the DeletePrinter cases
        /// of OnTaskStateChanged, which pass TaskDetailResult to RemovePrinter.
        /// </summary>
        protected override async void OnDelete(object args)
        {
            IsBusy = true;
            string printerName = (InstalledPrintersViewModel.SelectedPrinter as PrinterViewModel)?.Name;
            var printerNameParameter = new AdditionParameterMessage
            {
                ParameterName = "PrinterName",
                ParameterType = "string",
                ParameterValue = printerName
            };

            await ExecuteCommand(RemoteControlSettingType.DeletePrinter,new List<AdditionParameterMessage>(){ printerNameParameter });
        }


        /// <summary>
        /// Undoes OnAccountRelogining on the main dispatcher: it clears the network status text and
        /// re-enables the test-page button.
        /// </summary>
        private void OnAccountRelogin(object sender, EventArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                TaskDetailStatus = string.Empty;
                PrintTestPageCommand.IsEnabled = true;
            });
        }
        
        /// <summary>
        /// Runs when a relogin starts. It sets the status directly, without the dispatcher used by
        /// OnAccountRelogin.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            TaskDetailStatus = "NetworkDisconnection";
        }

        /// <summary>
        /// Cancels only when no cancel is pending, both connections are up and the current command
        /// is Progressing. The connection checks run before the task check, so a lost connection
        /// shows a hint even if nothing is running.
        /// </summary>
        public async Task CancelCurrentTask()
        {
            if (!_isCancelling && CheckServerStatus() && CheckTerminalStatus()
                && _executePrinterSettingTask != null && _executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
            {
                await _executePrinterSettingTask.Cancel();
            }
        }
        
        /// <summary>
        /// Shows a hint as a side effect, so every caller that gets false has already informed the
        /// user.
        /// </summary>
        private bool CheckServerStatus()
        {
            if (!_cloudClientManager.IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the terminal view model's own IsConnected flag, not the remote-management manager.
        /// </summary>
        private bool CheckTerminalStatus()
        {
            if (_ultrasonicMachineViewModel.IsConnected)
            {
                return true;
            }
            _uiManager.ShowHintMessage("ForceDisconnect");
            return false;
        }

        /// <summary>
        /// The server is checked first, so when both links are down only ServerDisconnected is
        /// shown. _isCancelling is checked last, so connection hints still appear while a cancel is
        /// pending.
        /// </summary>
        protected override bool CanExecute()
        {
            return CheckServerStatus() && CheckTerminalStatus() && !_isCancelling;
        }

        /// <summary>
        /// The caller cannot await an async void handler, so a failure during cancel is logged here
        /// instead of escaping.
        /// </summary>
        protected override async void OnCanelSearchUninstalledPrinters(object obj)
        {
            try
            {
                await CancelCurrentTask();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel search unintalled printers error: {ex}");
            }
        }

        /// <summary>
        /// Leaves only Cancel visible while the search runs. The Canceled branch of
        /// OnTaskStateChanged restores the other buttons.
        /// </summary>
        protected override async void OnSearchUninstalledPrinters(object obj)
        {
            if (!CanExecute()) return;

            SearchCommand.IsVisible = false;
            CancelCommand.IsVisible = true;
            PreviousCommand.IsVisible = false;
            CloseCommand.IsVisible = false;
            NextCommand.IsVisible = false;

            if (SearchPrintersViewModel != null)
            {
                SearchPrintersViewModel.Reset();
            }
            // The IP address is sent only for the non-normal search type; otherwise the parameter
            // goes out as an empty string.
            string ipAddress = string.Empty;
            if (!AddPrinterViewModel.IsNormalSearchType && PrinterTcpipViewModel != null)
            {
                ipAddress = PrinterTcpipViewModel.IPAddress;
            }
            // The bool is sent as text through ToString, for example "True" or "False".
            var isNormalSearchType = new AdditionParameterMessage
            {
                ParameterName = "IsNormalSearchType",
                ParameterType = "bool",
                ParameterValue = AddPrinterViewModel.IsNormalSearchType.ToString()
            };
            var ipAddressParameter = new AdditionParameterMessage
            {
                ParameterName = "IPAddress",
                ParameterType = "string",
                ParameterValue = ipAddress
            };
            await ExecuteCommand(RemoteControlSettingType.GetUninstalledPrinters, new List<AdditionParameterMessage>() {isNormalSearchType, ipAddressParameter});
        }

        /// <summary>
        /// A save is refused while a test page is still Progressing, because both use the same task
        /// object and the save would replace the running command.
        /// </summary>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            if (!CanExecute()) return;
            if (_executePrinterSettingTask.TaskStatus.DetailType == DetailType.PrintTestPage
                && _executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
            {
                _uiManager.ShowHintMessage("PrintTestPageInProgress");
                return;
            }
            IsBusy = true;
            var printerParameter = new AdditionParameterMessage()
            {
                ParameterName = "PrinterName",
                ParameterType = "string",
                ParameterValue = PrinterConfigurationViewModel.Printer.Name
            };
            var pageSizeParameter = new AdditionParameterMessage()
            {
                ParameterName = "PageSize",
                ParameterType = "string",
                ParameterValue = PrinterConfigurationViewModel.Printer.SelectedPageSize
            };
            var pageOrientationParameter = new AdditionParameterMessage()
            {
                ParameterName = "PageOrientation",
                ParameterType = "string",
                ParameterValue = PrinterConfigurationViewModel.Printer.SelectedOrientation
            };

            await ExecuteCommand(RemoteControlSettingType.UpdatePrinterConfiguration, new List<AdditionParameterMessage>() { printerParameter, pageSizeParameter, pageOrientationParameter });
        }
        /// <summary>
        /// Called from the constructor, so loading the installed printers starts as soon as the
        /// page is built.
        /// </summary>
        protected override async void Initialize()
        {
            if (!CanExecute()) return;
            IsBusy = true;
            await ExecuteCommand(RemoteControlSettingType.GetInstalledPrinters, new List<AdditionParameterMessage>());
        }

        /// <summary>
        /// Reacts to state changes of the shared task. For example, an InstallPrinterDrive command
        /// moves the percentage while Progressing, opens the configuration page when Finished with
        /// a printer, and is handled as a failure when Finished with no printer.
        /// </summary>
        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Canceling)
                {
                    _isCancelling = true;
                    // Only the search and driver-install commands get a visible Canceling state;
                    // other command types fall through the switch unchanged.
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetUninstalledPrinters:
                            SearchPrintersViewModel.Description = "Canceling";
                            break;
                        case DetailType.InstallPrinterDrive:
                            PrinterDriveConfigViewModel.PushState = "Canceling";
                            break;
                    }
                }
                else if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Canceled)
                {
                    _isCancelling = false;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetUninstalledPrinters:
                            SearchPrintersViewModel.IsFinished = true;
                            SearchPrintersViewModel.Description = "HasCancelled";
                            // The list is cleared on the main dispatcher, as are the other
                            // collection changes in this handler.
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                SearchPrintersViewModel.Printers.Clear();
                            });
                            CancelCommand.IsVisible = false;
                            SearchCommand.IsVisible = true;
                            CloseCommand.IsVisible = true;
                            PreviousCommand.IsVisible = true;
                            break;
                        case DetailType.InstallPrinterDrive:
                            PrinterDriveConfigViewModel.PushState = "HasCancelled";
                            HandleInstallPrinterDriveFailed();
                            break;
                    }
                }
                else if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Progressing)
                {
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.PrintTestPage:
                            TaskDetailStatus = "PrintTestPageInProcess";
                            break;
                        case DetailType.InstallPrinterDrive:
                        case DetailType.UpdatePrinterDrive:
                        case DetailType.UploadPrinterDrive:
                            PrinterDriveConfigViewModel.Percent = _executePrinterSettingTask.ProgressPercent;
                            break;
                    }
                }
                else if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Finished)
                {
                    _isCancelling = false;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetPrinters:
                            // The installed list is rebuilt from scratch. A null info object or a
                            // null printer list leaves it holding only whatever Reset keeps.
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                InstalledPrintersViewModel.Reset();
                                if (_executePrinterSettingTask.PrinterSettingInfo != null
                                    && _executePrinterSettingTask.PrinterSettingInfo.Printers != null)
                                {
                                    foreach (var printer in _executePrinterSettingTask.PrinterSettingInfo.Printers)
                                    {
                                        InstalledPrintersViewModel.AddPrinter(printer);
                                    }
                                }
                                // Selects the first AddPrinterItemViewModel entry, or null if the
                                // rebuilt list has none.
                                InstalledPrintersViewModel.SelectedPrinter
                                                          = InstalledPrintersViewModel.Printers.FirstOrDefault(p => p is AddPrinterItemViewModel);
                            });
                            break;
                        case DetailType.PrintTestPage:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                PrintTestPageCommand.IsEnabled = true;
                                TaskDetailStatus = "PrintTestPageSuccess";
                            });
                            break;
                        case DetailType.UpdatePrinterConfiguration:
                            _uiManager.ShowHintMessage("SaveSucceed");
                            break;
                        case DetailType.GetUninstalledPrinters:
                            if (_executePrinterSettingTask.PrinterSettingInfo != null
                                && _executePrinterSettingTask.PrinterSettingInfo.Printers != null)
                            {
                                _platformManager.MainDispatcher.Invoke(()=>{
                                    SearchPrintersViewModel.AddPrinters(_executePrinterSettingTask.PrinterSettingInfo.Printers);
                                });
                            }
                            SearchUninstalledPrintersFinished();
                            break;
                        case DetailType.InstallPrinterDrive:
                            PrinterDriveConfigViewModel.Percent = _executePrinterSettingTask.ProgressPercent;
                            // A null info object, a null printer list and an empty list all leave
                            // installedPrinter null, and all three take the failure path below.
                            PrinterInfo installedPrinter = _executePrinterSettingTask.PrinterSettingInfo?.Printers?.FirstOrDefault();
                            if (installedPrinter == null)
                            {
                                PrinterDriveConfigViewModel.PushState = "PushDrive";
                                TaskDetailStatus = "InstallPrinterFailed";
                                HandleInstallPrinterDriveFailed();
                            }
                            else
                            {
                                // An existing configuration view model is updated in place; a new
                                // one is built only the first time a driver install succeeds.
                                if (PrinterConfigurationViewModel == null)
                                {
                                    PrinterViewModel installedPrinterViewModel = new PrinterViewModel(installedPrinter);
                                    PrinterConfigurationViewModel = new PrinterConfigurationViewModel(installedPrinterViewModel);
                                }
                                else
                                {
                                    PrinterConfigurationViewModel.Update(installedPrinter);
                                }
                                // Switches the page to configuration and leaves Submit and
                                // Previous as the actions.
                                Content = PrinterConfigurationViewModel;
                                NextCommand.IsVisible = false;
                                SubmitCommand.IsVisible = true;
                                CloseCommand.IsVisible = false;
                                PreviousCommand.IsVisible = true;
                            }
                            break;
                        case DetailType.DeletePrinter:
                            _platformManager.MainDispatcher.Invoke(() =>
                                InstalledPrintersViewModel.RemovePrinter(_executePrinterSettingTask.TaskDetailResult));
                            break;
                    }
                }
                else if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Failed)
                {
                    _isCancelling = false;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetPrinters:
                            _uiManager.ShowHintMessage("GetPrintersFailed");
                            break;
                        case DetailType.PrintTestPage:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                PrintTestPageCommand.IsEnabled = true;
                                // When the task returns no detail text, the generic
                                // PrintTestPageFailed key is shown instead.
                                TaskDetailStatus = string.IsNullOrEmpty(_executePrinterSettingTask.TaskDetailResult) ? "PrintTestPageFailed" : _executePrinterSettingTask.TaskDetailResult;
                            });
                            break;
                        case DetailType.UpdatePrinterConfiguration:
                            _uiManager.ShowHintMessage("SaveFailed");
                            break;
                        // A failed search ends the same way as a finished one, but no printers are
                        // added.
                        case DetailType.GetUninstalledPrinters:
                            SearchUninstalledPrintersFinished();
                            break;
                        case DetailType.InstallPrinterDrive:
                            PrinterDriveConfigViewModel.PushState = "PushDrive";
                            TaskDetailStatus = "InstallPrinterFailed";
                            HandleInstallPrinterDriveFailed();
                            break;
                        case DetailType.DeletePrinter:
                            _uiManager.ShowHintMessage("DeletePrinterFailed");
                            break;
                    }
                }

            }
            catch (Exception error)
            {
                // Any exception thrown while updating the page is logged, so the finally block
                // still runs.
                Logger.WriteLineInfo($"Update printer setting errro:{error}");
            }
            finally
            {
                // IsBusy is cleared on every status except Progressing, including Canceling, so
                // the page is usable while a cancel is pending.
                if (_executePrinterSettingTask.TaskStatus.TaskStatus != TaskStatus.Progressing)
                {
                    _platformManager.MainDispatcher.Invoke(() => {
                        IsBusy = false;
                    });
                }
            }
        }

        /// <summary>
        /// Resets the driver page for another attempt: progress goes back to 0, Cancel is swapped
        /// for Retry, and Previous is shown.
        /// </summary>
        private void HandleInstallPrinterDriveFailed()
        {
            PrinterDriveConfigViewModel.Percent = 0;
            CancelCommand.IsVisible = false;
            RetryCommand.IsVisible = true;
            PreviousCommand.IsVisible = true;
        }

        /// <summary>
        /// The driver is stored before installing so that Retry can resend the same package after a
        /// failure or cancel.
        /// </summary>
        protected override async void OnUploadPrinterDriveStarted(object sender, PrinterDrive e)
        {
            _printerDrive = e;
            await InstallPrinterDrive(e);
        }

        /// <summary>
        /// If the driver has no manufacturer, both checks are skipped. If the selected printer has
        /// no manufacturer, its name must start with the driver's manufacturer, ignoring case; for
        /// example "Abc" accepts "abc 100". If both have one, they must be equal, ignoring case.
        /// </summary>
        private async Task InstallPrinterDrive(PrinterDrive printerDrive)
        {
            if (!CanExecute()) { return; }
            
            if (!string.IsNullOrEmpty(printerDrive.Manufacturer)
                && string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer)
                && !SearchPrintersViewModel.SelectedPrinter.Name.StartsWith(printerDrive.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
            {
                TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                return;
            }

            if (!string.IsNullOrEmpty(printerDrive.Manufacturer)
                && !string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer)
                && printerDrive.Manufacturer.ToLower() != SearchPrintersViewModel.SelectedPrinter.Manufacturer.ToLower())
            {
                TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                return;
            }
            // Picks the first supported model whose lower-cased, space-free text contains the
            // selected printer's lower-cased, space-free name. For example, "Abc Model 100 Series"
            // matches the printer "Abc Model100". It is null when nothing matches and is still
            // sent as DriveName.
            string supportedPrinterModel = printerDrive.SupportedPrinterModels.FirstOrDefault(m => m.Replace(" ", string.Empty)
                                                   .ToLower().Contains(SearchPrintersViewModel.SelectedPrinter.Name.Replace(" ", string.Empty).ToLower()));
            PrinterDriveConfigViewModel.PushState = "PushDrive";
            RetryCommand.IsVisible = false;
            CancelCommand.IsVisible = true;
            PreviousCommand.IsVisible = false;
            var fileToken = new AdditionParameterMessage
            {
                ParameterName = "FileToken",
                ParameterType = "string",
                ParameterValue = printerDrive.FileToken
            };

            var printerName = new AdditionParameterMessage
            {
                ParameterName = "PrinterName",
                ParameterType = "string",
                ParameterValue = SearchPrintersViewModel.SelectedPrinter.Name
            };

            var driveName = new AdditionParameterMessage
            {
                ParameterName = "DriveName",
                ParameterType = "string",
                ParameterValue = supportedPrinterModel
            };
            // The port comes from the base class and is sent as a parameter of its own, next to
            // the IP address.
            string printerPort = GetPrinterPort();
            var port = new AdditionParameterMessage
            {
                ParameterName = "Port",
                ParameterType = "string",
                ParameterValue = printerPort
            };
            // Every supported model is also sent, joined with ";", for example "A 1;A 2".
            var allDriveNames = new AdditionParameterMessage
            {
                ParameterName = "AllDriveNames",
                ParameterType = "string",
                ParameterValue = string.Join(";", printerDrive.SupportedPrinterModels)
            };
            var ipAddress = new AdditionParameterMessage
            {
                ParameterName = "IPAddress",
                ParameterType = "string",
                ParameterValue = SearchPrintersViewModel.SelectedPrinter.IPAddress
            };
            var driverFileName = new AdditionParameterMessage
            {
                ParameterName = "DriverFileName",
                ParameterType = "string",
                ParameterValue = printerDrive.Name
            };
            await ExecuteCommand(RemoteControlSettingType.InstallPrinterDrive,
                                 new List<AdditionParameterMessage>() {fileToken, printerName, driveName, port, allDriveNames, ipAddress, driverFileName});
        }
        /// <summary>
        /// Resets the status text, loads the action and its parameters into the shared task, and
        /// awaits its start. Results arrive through StateChanged, not through a return value. If an
        /// exception is thrown here, IsBusy is cleared directly, without the dispatcher.
        /// </summary>
        private async Task ExecuteCommand(RemoteControlSettingType actionType,
                                           IEnumerable<AdditionParameterMessage> parameters)
        {
            try
            {
                TaskDetailStatus = string.Empty;
                _executePrinterSettingTask.Update(actionType,parameters);
                await _executePrinterSettingTask.Excute();
            }
            catch (Exception e)
            {
                IsBusy = false;
                Logger.WriteLineError($"Execute ExecutePrinterSettingTask error: {e}");
            }
        }

        /// <summary>
        /// Marks any search as finished, shows the abnormal-disconnect hint keyed by the enum name,
        /// and clears IsBusy on the main dispatcher.
        /// </summary>
        private void OnTerminalDisconnected(object sender, DisconnectArgs e)
        {
            if(SearchPrintersViewModel != null)
            {
                SearchPrintersViewModel.IsFinished = true;
            }
            _uiManager.ShowHintMessage(DetailType.AbnormalDisconnect.ToString());
            _platformManager.MainDispatcher.Invoke(() => {
                IsBusy = false;
            });
        }

        /// <summary>
        /// The button stays disabled until the PrintTestPage Finished or Failed branch, or a
        /// relogin, enables it again.
        /// </summary>
        protected override async void OnPrinterTestPage(object obj)
        {
            if (!CanExecute()) return;
            var printerParameter = new AdditionParameterMessage
            {
                ParameterName = "PrinterName",
                ParameterType = "string",
                ParameterValue = PrinterConfigurationViewModel.Printer.Name
            };
            PrintTestPageCommand.IsEnabled = false;
            await ExecuteCommand(RemoteControlSettingType.PrintTestPage, new List<AdditionParameterMessage>() { printerParameter });
        }

        /// <summary>
        /// Does nothing until a driver has been uploaded at least once.
        /// </summary>
        protected override async void OnRetry(object obj)
        {
            if(_printerDrive != null)
            {
                await InstallPrinterDrive(_printerDrive);
            }
        }

        /// <summary>
        /// Unhooks everything the constructor hooked. The driver page's handler is removed only if
        /// that view model was ever created.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            _cloudClientManager.AccountRelogining -= OnAccountRelogining;
            _cloudClientManager.AccountRelogin -= OnAccountRelogin;
            _remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnected;
            _executePrinterSettingTask.StateChanged -= OnTaskStateChanged;
            InstalledPrintersViewModel.SelectedPrinterChanged -= OnSelectedPrinterChanged;
            if (PrinterDriveConfigViewModel != null)
            {
                PrinterDriveConfigViewModel.UploadPrinterDriveStarted -= OnUploadPrinterDriveStarted;
            }
        }

        /// <summary>
        /// Hides Delete when moving past the installed-printer list, so it is not shown on later
        /// pages.
        /// </summary>
        protected override void HandleNextForInstalledPrintersPage()
        {
            DeleteCommand.IsVisible = false;
        }
    }
}
