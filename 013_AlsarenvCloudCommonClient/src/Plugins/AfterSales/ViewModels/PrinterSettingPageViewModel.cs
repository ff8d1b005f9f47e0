/*
 * Runs printer setup on a remote terminal: it loads the installed printers, searches for new ones,
 * installs drivers and sets up or deletes printers, all through one ExecutePrinterSettingTask.
 * Each user action checks server and terminal connectivity, sets IsBusy and button visibility,
 * then calls ExecuteCommand. ExecuteCommand loads an action type and parameters into the shared
 * task and runs it. Results come back through the task's StateChanged event, where
 * OnTaskStateChanged branches on TaskStatus and DetailType to update child view models on the main
 * dispatcher. The _isCancelling flag and IsBusy are the shared state. Event subscriptions made in
 * the constructor are removed in DoDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// Overrides the base page's hooks (delete, search, submit, retry, test page, driver upload) so
    /// that each one sends a remote command.
    /// </summary>
    public class PrinterSettingPageViewModel : PrinterSettingBasePageViewModel, IPrinterSettingPageViewModel
    {
        #region Fields

        private IvCloudClientManager _cloudClientManager;
        private IRemoteManagementManager _remoteManagementManager;
        private IPlatformManager _platformManager;
        private IUIManager _uiManager;
        /// <summary>
        /// A single task instance carries every command, so the status and detail read in the
        /// handlers always describe the most recent command.
        /// </summary>
        private ExecutePrinterSettingTask _executePrinterSettingTask;

        private UltrasonicMachineViewModel _ultrasonicMachineViewModel;

        /// <summary>
        /// The last driver handed to OnUploadPrinterDriveStarted, kept so that OnRetry can resend
        /// the same install.
        /// </summary>
        private PrinterDrive _printerDrive;

        /// <summary>
        /// Set when the task reports Canceling and cleared on Cancelled, Completed or Failed. While
        /// it is set, CanExecute returns false and CancelCurrentTask does nothing, so no new
        /// command starts mid-cancel.
        /// </summary>
        private bool _isCancelling;

        #endregion

        #region Constructor

        /// <summary>
        /// StateChanged is subscribed before Initialize runs, because Initialize at once sends
        /// GetInstalledPrinters and its result arrives only through that event. The task is bound
        /// to the terminal of the given machine view model.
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
        /// Delete is shown only for a real printer entry, not for the AddPrinterItemViewModel entry
        /// that the installed list selects after loading.
        /// </summary>
        private void OnSelectedPrinterChanged(object sender, PrinterItemViewModel e)
        {
            DeleteCommand.IsVisible = e is PrinterViewModel;
        }

        protected override async void OnDelete(object args)
        {
            IsBusy = true;
            // A null selection gives a null PrinterName value. When the command completes, the
            // printer named in TaskDetailResult is removed from the list.
            var printerName = ((PrinterViewModel)InstalledPrintersViewModel.SelectedPrinter)?.Name;
            var printerNameParameter = new AdditionParameterMessage { ParameterName = "PrinterName", ParameterType = "string", ParameterValue = printerName };
            await ExecuteCommand(RemoteControlSettingType.DeletePrinter, new List<AdditionParameterMessage> { printerNameParameter });
        }

        /// <summary>
        /// Runs on the main dispatcher once the re-login finishes. It clears the
        /// "NetworkDisconnection" status and re-enables test page printing.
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
        /// Shows a network-loss status key while the account logs in again; OnAccountRelogin clears
        /// it.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            TaskDetailStatus = "NetworkDisconnection";
        }

        /// <summary>
        /// Does nothing unless no cancel is pending, both connectivity checks pass and the task is
        /// in progress. The &amp;&amp; order means that when the server is down, only the server
        /// hint appears.
        /// </summary>
        public async global::System.Threading.Tasks.Task CancelCurrentTask()
        {
            if (!_isCancelling && CheckServerStatus() && CheckTerminalStatus())
            {
                if(_executePrinterSettingTask != null && _executePrinterSettingTask.TaskStatus.TaskStatus == global::Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Inprogress)
                {
                    await _executePrinterSettingTask.Cancel();
                }
            }
        }

        /// <summary>
        /// Returns false and shows a hint key when the cloud connection is down; it is used as a
        /// gate before each command.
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

        private bool CheckTerminalStatus()
        {
            if (!_ultrasonicMachineViewModel.IsConnected)
            {
                _uiManager.ShowHintMessage("ForceDisconnect");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Short-circuit order matters: connectivity hints are shown first, and the cancel flag is
        /// checked last. For example, with the server down while cancelling, the user sees
        /// "ServerDisconnected" and gets false.
        /// </summary>
        protected override bool CanExecute()
        {
            return CheckServerStatus() && CheckTerminalStatus() && !_isCancelling;
        }

        /// <summary>
        /// Errors are caught and logged here because an exception leaving an async void handler
        /// cannot be awaited or caught by its caller.
        /// </summary>
        protected override async void OnCanelSearchUninstalledPrinters(object obj)
        {
            try
            {
                await CancelCurrentTask();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Cancel search unintalled printers error: {0}", ex));
            }
        }

        protected override async void OnSearchUninstalledPrinters(object obj)
        {
            if (!CanExecute())
            {
                return;
            }

            // During a search only Cancel stays visible. The Cancelled branch of
            // OnTaskStateChanged restores Search, Close and Previous.
            SearchCommand.IsVisible = false;
            CancelCommand.IsVisible = true;
            PreviousCommand.IsVisible = false;
            CloseCommand.IsVisible = false;
            NextCommand.IsVisible = false;

            if (SearchPrintersViewModel != null)
            {
                SearchPrintersViewModel.Reset();
            }
            // An IP address is sent only for the non-normal (TCP/IP) search; otherwise it stays
            // empty. With IsNormalSearchType true, the parameters are IsNormalSearchType = "True"
            // and IPAddress = "".
            var ipAddress = string.Empty;
            if (!AddPrinterViewModel.IsNormalSearchType && PrinterTcpipViewModel != null)
            {
                ipAddress = PrinterTcpipViewModel.IPAddress;
            }
            var isNormalSearchTypeParameter = new AdditionParameterMessage { ParameterName = "IsNormalSearchType", ParameterType = "bool", ParameterValue = AddPrinterViewModel.IsNormalSearchType.ToString() };
            var ipAddressParameter = new AdditionParameterMessage { ParameterName = "IPAddress", ParameterType = "string", ParameterValue = ipAddress };
            await ExecuteCommand(RemoteControlSettingType.GetUninstalledPrinters, new List<AdditionParameterMessage> { isNormalSearchTypeParameter, ipAddressParameter });
        }

        /// <summary>
        /// Refused with a hint while the shared task reports a test page print in progress. The
        /// result is shown as "SaveSucceed" or "SaveFailed".
        /// </summary>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            if (!CanExecute())
            {
                return;
            }
            if (_executePrinterSettingTask.TaskStatus.DetailType == DetailType.PrintTestPage && _executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Inprogress)
            {
                _uiManager.ShowHintMessage("PrintTestPageInProgress");
                return;
            }
            IsBusy = true;
            // Sends the name, page size and orientation currently chosen in the configuration view
            // model.
            var printerNameParameter = new AdditionParameterMessage { ParameterName = "PrinterName", ParameterType = "string", ParameterValue = PrinterConfigurationViewModel.Printer.Name };
            var pageSizeParameter = new AdditionParameterMessage { ParameterName = "PageSize", ParameterType = "string", ParameterValue = PrinterConfigurationViewModel.Printer.SelectedPageSize };
            var pageOrientationParameter = new AdditionParameterMessage { ParameterName = "PageOrientation", ParameterType = "string", ParameterValue = PrinterConfigurationViewModel.Printer.SelectedOrientation };
            await ExecuteCommand(RemoteControlSettingType.UpdatePrinterConfiguration, new List<AdditionParameterMessage> { printerNameParameter, pageSizeParameter, pageOrientationParameter });
        }

        /// <summary>
        /// Called from the constructor. If a check fails, the installed list stays unloaded and
        /// only the hint appears.
        /// </summary>
        protected override async void Initialize()
        {
            if (!CanExecute())
            {
                return;
            }

            IsBusy = true;
            await ExecuteCommand(RemoteControlSettingType.GetInstalledPrinters, new List<AdditionParameterMessage>());
        }

        /// <summary>
        /// Each if tests a different TaskStatus value, so one branch handles a given event.
        /// Exceptions are only logged, and the finally block clears IsBusy for every status except
        /// Inprogress, Canceling included.
        /// </summary>
        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Canceling: blocks new commands and shows a "Canceling" text on the page whose
                // operation is being stopped.
                if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Canceling)
                {
                    _isCancelling = true;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.SearchPrinter:
                            SearchPrintersViewModel.Description = "Canceling";
                            break;
                        case DetailType.InstallPrinterDriver:
                            PrinterDriveConfigViewModel.PushState = "Canceling";
                            break;
                        default:
                            break;
                    }
                }

                // Cancelled: a search is marked finished, its partial results are cleared and the
                // pre-search buttons come back, with Next still hidden. A driver install goes to
                // the retry layout.
                if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Cancelled)
                {
                    _isCancelling = false;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.SearchPrinter:
                            SearchPrintersViewModel.IsFinished = true;
                            SearchPrintersViewModel.Description = "HasCancelled";
                            _platformManager.MainDispatcher.Invoke(() => 
                            {
                                SearchPrintersViewModel.Printers.Clear();
                            } );
                            CancelCommand.IsVisible = false;
                            SearchCommand.IsVisible = true;
                            CloseCommand.IsVisible = true;
                            PreviousCommand.IsVisible = true;
                            break;
                        case DetailType.InstallPrinterDriver:
                            PrinterDriveConfigViewModel.PushState = "HasCancelled";
                            HandleInstallPrinterDriveFailed();
                            break;
                        default:
                            break;
                    }
                }

                // Progress events update the test-print status or the driver percentage without
                // clearing IsBusy.
                if (_executePrinterSettingTask.TaskStatus.TaskStatus == global::Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Inprogress)
                {
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.PrintTestPage:
                            TaskDetailStatus = "PrintTestPageInProcess";
                            break;
                        case DetailType.DownloadingPrinterDriver:
                        case DetailType.UploadingPrinterDriver:
                        case DetailType.InstallPrinterDriver:
                            PrinterDriveConfigViewModel.Percent = _executePrinterSettingTask.ProgressPercent;
                            break;
                    }
                }

                if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Completed)
                {
                    _isCancelling = false;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        // Rebuilds the installed list from the result; a null info or printer list
                        // leaves it just reset. The AddPrinterItemViewModel entry is selected by
                        // default, or null if there is none.
                        case DetailType.GetInstalledPrinters:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                InstalledPrintersViewModel.Reset();
                                if (_executePrinterSettingTask.PrinterSettingInfo != null && _executePrinterSettingTask.PrinterSettingInfo.Printers != null)
                                {
                                    foreach (var p in _executePrinterSettingTask.PrinterSettingInfo.Printers)
                                    {
                                        InstalledPrintersViewModel.AddPrinter(p);
                                    }
                                }
                                InstalledPrintersViewModel.SelectedPrinter = InstalledPrintersViewModel.Printers.FirstOrDefault(p => p is AddPrinterItemViewModel);
                            } );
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
                        // Found printers are added only when the result carries a list. In both
                        // cases the search is then marked finished.
                        case DetailType.SearchPrinter:
                            if (_executePrinterSettingTask.PrinterSettingInfo != null && _executePrinterSettingTask.PrinterSettingInfo.Printers != null)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    SearchPrintersViewModel.AddPrinters(_executePrinterSettingTask.PrinterSettingInfo.Printers);
                                } );
                            }
                            SearchUninstalledPrintersFinished();
                            break;
                        case DetailType.InstallPrinterDriver:
                            PrinterDriveConfigViewModel.Percent = _executePrinterSettingTask.ProgressPercent;
                            // The first printer in the result is taken as the installed one. An
                            // empty result is handled the same way as a failed install.
                            var printerInfo = _executePrinterSettingTask.PrinterSettingInfo?.Printers?.FirstOrDefault();
                            if (printerInfo == null)
                            {
                                PrinterDriveConfigViewModel.PushState = "PushDrive";
                                TaskDetailStatus = "InstallPrinterFailed";
                                HandleInstallPrinterDriveFailed();
                                break;
                            }
                            // Reuses the existing configuration view model when there is one, so
                            // going back and installing again updates it instead of replacing it.
                            // The page then switches to configuration with Submit and Previous.
                            if (PrinterConfigurationViewModel == null)
                            {
                                var printer = new PrinterViewModel(printerInfo);
                                PrinterConfigurationViewModel = new PrinterConfigurationViewModel(printer);
                            }
                            else
                            {
                                PrinterConfigurationViewModel.Update(printerInfo);
                            }
                            Content = PrinterConfigurationViewModel;
                            NextCommand.IsVisible = false;
                            SubmitCommand.IsVisible = true;
                            CloseCommand.IsVisible = false;
                            PreviousCommand.IsVisible = true;

                            break;
                        // TaskDetailResult carries the name of the deleted printer, which is
                        // removed from the list.
                        case DetailType.DeletePrinter:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                InstalledPrintersViewModel.RemovePrinter(_executePrinterSettingTask.TaskDetailResult);
                            });
                            break;
                        default:
                            break;
                    }
                }
                if (_executePrinterSettingTask.TaskStatus.TaskStatus == TaskStatus.Failed)
                {
                    _isCancelling = false;
                    switch (_executePrinterSettingTask.TaskStatus.DetailType)
                    {
                        case DetailType.GetInstalledPrinters:
                            _uiManager.ShowHintMessage("GetPrintersFailed");
                            break;
                        case DetailType.PrintTestPage:
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                PrintTestPageCommand.IsEnabled = true;
                                // Uses the remote error text when the task supplies one, otherwise
                                // the "PrintTestPageFailed" key.
                                TaskDetailStatus = string.IsNullOrEmpty(_executePrinterSettingTask.TaskDetailResult) ? "PrintTestPageFailed" : _executePrinterSettingTask.TaskDetailResult;
                            });
                            break;
                        case DetailType.UpdatePrinterConfiguration:
                            _uiManager.ShowHintMessage("SaveFailed");
                            break;
                        case DetailType.SearchPrinter:
                            SearchUninstalledPrintersFinished();
                            break;
                        case DetailType.InstallPrinterDriver:
                            PrinterDriveConfigViewModel.PushState = "PushDrive";
                            TaskDetailStatus = "InstallPrinterFailed";
                            HandleInstallPrinterDriveFailed();
                            break;
                        case DetailType.DeletePrinter:
                            _uiManager.ShowHintMessage("DeletePrinterFailed");
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo(string.Format("Update printer setting errro:{0}", ex));
            }
            finally
            {
                // IsBusy stays set through progress events and is cleared once the task leaves
                // Inprogress.
                if (_executePrinterSettingTask.TaskStatus.TaskStatus != TaskStatus.Inprogress)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsBusy = false;
                    });
                }
            }
        }

        /// <summary>
        /// Resets the progress and swaps Cancel for Retry and Previous; Retry resends _printerDrive
        /// through OnRetry.
        /// </summary>
        private void HandleInstallPrinterDriveFailed()
        {
            PrinterDriveConfigViewModel.Percent = 0;
            CancelCommand.IsVisible = false;
            RetryCommand.IsVisible = true;
            PreviousCommand.IsVisible = true;
        }

        protected override async void OnUploadPrinterDriveStarted(object sender, PrinterDrive e)
        {
            // Stored before installing so that a later Retry can reuse this driver.
            _printerDrive = e;
            await InstallPrinterDrive(e);
        }

        private async global::System.Threading.Tasks.Task InstallPrinterDrive(PrinterDrive printerDrive)
        {
            if (!CanExecute())
            {
                return;
            }
            // A driver with a manufacturer must match the selected printer. If the printer has no
            // manufacturer, its name must start with the driver's manufacturer, ignoring case. For
            // example, driver "ABC" and printer "abc P1" pass, while "XYZ P1" is rejected.
            if (!string.IsNullOrEmpty(printerDrive.Manufacturer) 
                && string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer) 
                && !SearchPrintersViewModel.SelectedPrinter.Name.StartsWith(printerDrive.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
            {
                TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                return;
            }

            // When both sides name a manufacturer, they must be equal ignoring case. A driver
            // without a manufacturer skips both checks.
            if(!string.IsNullOrEmpty(printerDrive.Manufacturer)
                && !string.IsNullOrEmpty(SearchPrintersViewModel.SelectedPrinter.Manufacturer))
            {
                if(printerDrive.Manufacturer.ToLower() != SearchPrintersViewModel.SelectedPrinter.Manufacturer.ToLower())
                {
                    TaskDetailStatus = "PrinterDirveNotMatchPrinter";
                    return;
                }
            }

            // Picks the first supported model whose lowercased text without spaces contains the
            // selected printer's name stripped the same way. For example, printer "P 100" matches
            // model "ABC P100 Series". If nothing matches, DriveName is sent as null.
            var printerModel = printerDrive.SupportedPrinterModels.FirstOrDefault(m=> m.Replace(" ", string.Empty).ToLower().Contains(SearchPrintersViewModel.SelectedPrinter.Name.Replace(" ", string.Empty).ToLower()));
            PrinterDriveConfigViewModel.PushState = "PushDrive";
            RetryCommand.IsVisible = false;
            CancelCommand.IsVisible = true;
            PreviousCommand.IsVisible = false;

            var fileTokenParameter = new AdditionParameterMessage
            {
                ParameterName = "FileToken",
                ParameterType = "string",
                ParameterValue = printerDrive.FileToken
            };
            var printerNameParameter = new AdditionParameterMessage
            {
                ParameterName = "PrinterName",
                ParameterType = "string",
                ParameterValue = SearchPrintersViewModel.SelectedPrinter.Name
            };
            var driveNameParameter = new AdditionParameterMessage
            {
                ParameterName = "DriveName",
                ParameterType = "string",
                ParameterValue = printerModel
            };
            var port = GetPrinterPort();
            var portParameter = new AdditionParameterMessage
            {
                ParameterName = "Port",
                ParameterType = "string",
                ParameterValue = port
            };
            // The full model list is also sent, joined with ";", e.g. "M1;M2".
            var allDriveNamesParameter = new AdditionParameterMessage
            {
                ParameterName = "AllDriveNames",
                ParameterType = "string",
                ParameterValue = string.Join(";", printerDrive.SupportedPrinterModels)
            };
            var ipAddressParameter = new AdditionParameterMessage
            {
                ParameterName = "IPAddress",
                ParameterType = "string",
                ParameterValue = SearchPrintersViewModel.SelectedPrinter.IPAddress
            };
            var driverFileNameParameter = new AdditionParameterMessage
            {
                ParameterName = "DriverFileName",
                ParameterType = "string",
                ParameterValue = printerDrive.Name
            };

            await ExecuteCommand(RemoteControlSettingType.InstallPrinterDrive, new List<AdditionParameterMessage> { fileTokenParameter, printerNameParameter, driveNameParameter, portParameter, allDriveNamesParameter, ipAddressParameter, driverFileNameParameter });
        }

        /// <summary>
        /// Clears the status, loads the command into the shared task and runs it. A thrown error
        /// only clears IsBusy and is logged; every other outcome arrives through StateChanged.
        /// </summary>
        private async global::System.Threading.Tasks.Task ExecuteCommand(RemoteControlSettingType actionType, IEnumerable<AdditionParameterMessage> parameters)
        {
            try
            {
                TaskDetailStatus = string.Empty;
                _executePrinterSettingTask.Update(actionType, parameters);
                await _executePrinterSettingTask.Excute();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Logger.WriteLineError(string.Format("Execute ExecutePrinterSettingTask error: {0}", ex));
            }
        }

        /// <summary>
        /// Marks any search finished and clears IsBusy on the dispatcher, so the page does not stay
        /// busy after the terminal drops.
        /// </summary>
        private void OnTerminalDisconnected(object sender, DisconnectArgs e)
        {
            if (SearchPrintersViewModel != null)
            {
                SearchPrintersViewModel.IsFinished = true;
            }
            _uiManager.ShowHintMessage(DetailType.CannotContactRemoteMachine.ToString());
            _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
        }

        protected override async void OnPrinterTestPage(object obj)
        {
            if (!CanExecute())
            {
                return;
            }
            var printerNameParameter = new AdditionParameterMessage { ParameterName = "PrinterName", ParameterType = "string", ParameterValue = PrinterConfigurationViewModel.Printer.Name };
            // The button stays disabled until the print completes or fails, or until a re-login
            // re-enables it.
            PrintTestPageCommand.IsEnabled = false;
            await ExecuteCommand(RemoteControlSettingType.PrintTestPage, new List<AdditionParameterMessage> { printerNameParameter });
        }

        protected override async void OnRetry(object obj)
        {
            // Retry does nothing until a driver upload has started at least once.
            if(_printerDrive != null)
            {
                await InstallPrinterDrive(_printerDrive);
            }
        }
        #endregion

        #region IDisponse

        /// <summary>
        /// Detaches every handler attached in the constructor. The driver-upload handler is
        /// detached only when the driver configuration view model exists.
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

        protected override void HandleNextForInstalledPrintersPage()
        {
            // Delete is hidden when moving on from the installed printers page.
            DeleteCommand.IsVisible = false;
        }

        #endregion
    }
}
