/*
 * Runs a remote service session with one terminal. It shows the terminal's live video and falls
 * back to screenshots when the video fails. It also keeps the probe/application lists and the mode
 * lists in step with the terminal. A refresh runs an ExecuteProbeApplicationTask and then an
 * ExecuteApiTask, and the state changes of both tasks, as well as of the screenshot task, arrive
 * in OnTaskStateChanged, which merges their results into Probes, Modes and AvailableModes. The
 * shared _working flag is set when a refresh, a probe/application change or a helper API event
 * starts. It is cleared on a task state change, an exception, a disconnect or a relogin, and
 * CanExecute refuses new work of those kinds while it is set. Disposal cancels the tasks while
 * still connected, unhooks every handler and clears the remote-control terminal id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels.Actions;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class RemoteServiceLiveViewModel : ModalPageViewModel, IRemoteServiceLiveViewModel
    {
        /// <summary>
        /// IsConnected assigns the first two values to ConnectStateMsg, and OnConnectTerminal
        /// assigns the third while a connect attempt is running.
        /// </summary>
        private const string TerminalConnected = "RemoteControlConnected";
        private const string TerminalDisConnected = "RemoteControlDisConnected";
        private const string ConnectingMessage = "ConnectingMessage";
        private readonly ExApiTaskHelper _apiHelper;
        private readonly ILiveUSManager _liveUsManager;
        private readonly IPlatformManager _platformManager;
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Starts signaled, and is signaled whenever no live-state check window is open;
        /// StartCheckLiveState resets it for its 20-second wait and sets it again afterwards, and
        /// DoDispose sets it to release a pending wait.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(true);
        private bool _working;
        /// <summary>
        /// Each check window resets this to 2, and each NoMediaDataReceived status lowers it by
        /// one. If it is at 0 or below when a window ends with a player that is not Connecting,
        /// screenshot mode starts; for example, two such statuses within one window take it from 2
        /// to 0.
        /// </summary>
        private int _liveDisconnectCounnter = 2;
        private readonly TerminalDetail _terminalDetail;
        private ExecuteApiTask _executeApiTask;
        private ExecuteProbeApplicationTask _executeProbeApplicationTask;
        private GetScreenshotTask _getScreenshotTask;
        private ModeViewModel _selectedMode;
        private TerminalPlayerViewModel _terminalPlayer;

        private bool _isConnected;
        private string _connectStateMsg;
        private ConnectTask _connectTask;
        private string _connectFailedMsg;
        private ProbeViewModel _selectedProbe;
        /// <summary>
        /// True while UpdateProbeApplications applies terminal data, so selection changes made
        /// there are not sent back to the terminal as new commands.
        /// </summary>
        private bool _probeApplicationUpdating;
        private byte[] _screenShotSource;
        /// <summary>
        /// Supplied by the creator and invoked after a reconnect finishes successfully.
        /// </summary>
        private readonly Action _updateTerminalToConnectAction;
        private bool _isProcessing;
        /// <summary>
        /// The probe or application whose progress is shown: DoProcessAction starts it before a
        /// probe/application command, and StopProcessAction ends it on completion or failure.
        /// </summary>
        private ApplicationItemViewModel _selectedApplicationItemViewModel;
        private bool _parametersUpdating;
        /// <summary>
        /// True while UpdateApiInfos runs, so the SelectedMode setter does not raise
        /// ParametersUpdating for a selection that came from the terminal.
        /// </summary>
        private bool _apiUpdating;
        private bool _isGetingScreenShot;
        private string _notSupportMsg;

        public TerminalPlayerViewModel TerminalPlayer
        {
            get => _terminalPlayer;
            set
            {
                // The old player is taken off live and unsubscribed first, so a replaced or
                // cleared player can no longer trigger the screenshot fallback.
                if (_terminalPlayer != value)
                {
                    if (TerminalPlayer != null)
                    {
                        TerminalPlayer.IsLive = false;
                        TerminalPlayer.LivePlayer.TerminalVideoStatusChanged -= OnVideoStatusChanged;
                    }

                    _terminalPlayer = value;
                    OnPropertyChanged(() => TerminalPlayer);
                    if (TerminalPlayer != null)
                    {
                        TerminalPlayer.LivePlayer.TerminalVideoStatusChanged += OnVideoStatusChanged;
                    }
                }
            }
        }

        public ObservableCollection<ApiInfoViewModel> Modes { get; }
        public ObservableCollection<ModeViewModel> AvailableModes { get; }
        public ObservableCollection<ProbeViewModel> Probes { get; }

        public ProbeViewModel SelectedProbe
        {
            get => _selectedProbe;
            set
            {
                if (_selectedProbe != value)
                {
                    if (_selectedProbe != null)
                    {
                        _selectedProbe.SelectedApplicationChanged -= OnSelectedApplicationChanged;
                    }

                    _selectedProbe = value;

                    if (_selectedProbe != null)
                    {
                        _selectedProbe.SelectedApplicationChanged += OnSelectedApplicationChanged;
                    }

                    // Only a selection made outside UpdateProbeApplications sends the "Probe"
                    // command with the probe's name, and then the probe itself becomes the item
                    // that shows progress.
                    if (!_probeApplicationUpdating)
                    {
                        if (_selectedProbe != null)
                        {
                            _selectedApplicationItemViewModel = _selectedProbe;
                            OnUpdateProbeApplicationExecute("Probe", _selectedProbe?.Name);
                        }
                    }

                    OnPropertyChanged(() => SelectedProbe);
                }
            }
        }

        public ModeViewModel SelectedMode
        {
            get => _selectedMode;
            set
            {
                if (_selectedMode != value)
                {
                    // A user selection marks parameters as updating until the new mode's action
                    // reports its own IsProcessing through OnSelectedModeActionPropertyChanged.
                    if (!_apiUpdating)
                    {
                        ParametersUpdating = true;
                    }

                    if (_selectedMode != null)
                    {
                        // The PropertyChanged handler moves from the old mode's action to the new
                        // one, so only the selected mode drives ParametersUpdating.
                        _selectedMode.ApiInfoViewModel.ActionViewModel.PropertyChanged -=
                            OnSelectedModeActionPropertyChanged;
                    }

                    _selectedMode = value;

                    if (_selectedMode != null)
                    {
                        _selectedMode.ApiInfoViewModel.ActionViewModel.PropertyChanged +=
                            OnSelectedModeActionPropertyChanged;
                    }

                    OnPropertyChanged(() => SelectedMode);
                }
            }
        }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand ConnectCommand { get; }

        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (_isConnected != value)
                {
                    _isConnected = value;
                    // Going offline disables the probe/application setting command; only
                    // UpdateProbeApplications enables it again.
                    if (!_isConnected)
                    {
                        ProbeAndApplicationSettingCommand.IsEnabled = false;
                    }

                    OnPropertyChanged(() => IsConnected);
                }

                // This runs outside the change check, so assigning false when already false still
                // replaces a ConnectingMessage state with RemoteControlDisConnected, as happens
                // after a failed connect attempt.
                ConnectStateMsg = _isConnected ? TerminalConnected : TerminalDisConnected;
            }
        }

        public string ConnectStateMsg
        {
            get => _connectStateMsg;
            set
            {
                if (_connectStateMsg != value)
                {
                    _connectStateMsg = value;
                    OnPropertyChanged(() => ConnectStateMsg);
                }
            }
        }

        public string ConnectFailedMsg
        {
            get => _connectFailedMsg;
            set
            {
                if (_connectFailedMsg != value)
                {
                    _connectFailedMsg = value;
                    OnPropertyChanged(() => ConnectFailedMsg);
                }
            }
        }

        public ButtonCommand GetScreenShotCommand { get; }

        public byte[] ScreenShotSource
        {
            get => _screenShotSource;
            set
            {
                if (_screenShotSource != value)
                {
                    _screenShotSource = value;
                    OnPropertyChanged(() => ScreenShotSource);
                }
            }
        }

        public bool IsProcessing
        {
            get => _isProcessing;
            set
            {
                if (_isProcessing != value)
                {
                    _isProcessing = value;
                    OnPropertyChanged(() => IsProcessing);
                }
            }
        }

        public bool ParametersUpdating
        {
            get => _parametersUpdating;
            set
            {
                if (_parametersUpdating != value)
                {
                    _parametersUpdating = value;
                    OnPropertyChanged(() => ParametersUpdating);
                }
            }
        }

        public ButtonCommand ProbeAndApplicationSettingCommand { get; }

        public string NotSupportMsg
        {
            get => _notSupportMsg;
            set
            {
                if (_notSupportMsg != value)
                {
                    _notSupportMsg = value;
                    OnPropertyChanged(() => NotSupportMsg);
                }
            }
        }

        public RemoteServiceLiveViewModel(TerminalDetail terminalDetail, Action updateTerminalToConnectAction)
        {
            _updateTerminalToConnectAction = updateTerminalToConnectAction;
            // The value must be true here, because the false branch of the setter touches
            // ProbeAndApplicationSettingCommand, which is not created until later in the
            // constructor.
            IsConnected = true;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            Modes = new ObservableCollection<ApiInfoViewModel>();
            AvailableModes = new ObservableCollection<ModeViewModel>();
            Probes = new ObservableCollection<ProbeViewModel>();
            _apiHelper = ExApiTaskHelper.GetInstance();
            _apiHelper.ExecuteApiEventHappened += OnExApiTaskHelperExecuteApiEventHappened;
            _terminalDetail = terminalDetail;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            RefreshCommand = new ButtonCommand(OnRefreshCommandExecuted, "Refresh");
            ConnectCommand = new ButtonCommand(OnConnectTerminal, "ConnectTerminal");
            GetScreenShotCommand = new ButtonCommand(OnGetScreenShot, "GetScreenShotCmdMsg") {IsVisible = false};
            // Shown only for terminals valid for script-engine remote maintenance, and enabled
            // only once UpdateProbeApplications sees a non-empty active probe.
            ProbeAndApplicationSettingCommand = new ButtonCommand(ShowProbeApplicationSettingWindow,
                "ApplicationSelection")
            {
                IsEnabled = false,
                IsVisible = _terminalDetail.IsValidForScriptEngineRemoteMaintain()
            };
            GetScreenShotCommand = new ButtonCommand(OnGetScreenShot, "GetScreenShotCmdMsg") {IsVisible = false};
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnect;
            // The manager is told which terminal this session controls; DoDispose clears it again
            // with an empty string.
            _remoteManagementManager.RemoteControlTerminalId = terminalDetail.Id;
            // Starts the live video and the first refresh before the relogin handlers are
            // attached.
            BeginRemoteControl();
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
        }

        /// <summary>
        /// Ignored while UpdateProbeApplications sets the application from terminal data; otherwise
        /// it sends the "Application" command with the chosen application's Id.
        /// </summary>
        private void OnSelectedApplicationChanged(object sender, EventArgs e)
        {
            if (!_probeApplicationUpdating)
            {
                _selectedApplicationItemViewModel = SelectedProbe.SelectedApplication;
                OnUpdateProbeApplicationExecute("Application", SelectedProbe.SelectedApplication.Id);
            }
        }

        /// <summary>
        /// After the awaited ShowPageAsync call returns, a refresh reloads the probe, application
        /// and mode data so the live view reflects any choices made in that page.
        /// </summary>
        private async void ShowProbeApplicationSettingWindow(object obj)
        {
            var pageViewModel = new ProbeApplicationSettingPageViewModel(_terminalDetail);
            await _uiManager.ShowPageAsync<IProbeApplicationSettingPageViewModel>(pageViewModel, false, false);
            Logger.WriteLineInfo("ShowProbeApplicationSettingWindow-RefreshCommand");
            RefreshCommand.Execute(null);
        }

        /// <summary>
        /// Mirrors the selected mode action's IsProcessing into ParametersUpdating, which ends the
        /// updating state that the SelectedMode setter started.
        /// </summary>
        private void OnSelectedModeActionPropertyChanged(object sender, EventArgs e)
        {
            ParametersUpdating = SelectedMode.ApiInfoViewModel.ActionViewModel.IsProcessing;
        }

        private void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Statuses are ignored for terminals without script-engine maintenance, while
            // disconnected, and once screenshot mode is already shown.
            if (!_terminalDetail.IsValidForScriptEngineRemoteMaintain() || !IsConnected)
            {
                return;
            }

            if (GetScreenShotCommand.IsVisible)
            {
                return;
            }

            // ConnectionFail with the server reachable switches to screenshots at once. When
            // CheckServerStatus fails, a ConnectionFail status falls through to the second test
            // and is ignored.
            if (CheckServerStatus() && e.Status == LiveStatus.ConnectionFail)
            {
                OnCheckScreenShotMode();
            }
            else if (e.Status == LiveStatus.NoMediaDataReceived)
            {
                // The 10 ms wait succeeds only if no check window is open, so only the first
                // NoMediaDataReceived opens a window; every one still lowers the counter.
                if (_waitEvent.WaitOne(10))
                {
                    StartCheckLiveState();
                }

                _liveDisconnectCounnter--;
            }
        }

        private void OnAccountRelogin(object sender, EventArgs e)
        {
            // OnConnectTerminal returns early while IsConnected is true, so this reconnect relies
            // on OnAccountRelogining having set it to false first.
            ConnectCommand.Execute(null);
        }

        private void OnAccountRelogining(object sender, EventArgs e)
        {
            // Stops the response-time checks, marks the session disconnected with
            // "ConnectedError", and clears _working so commands can run again after the reconnect.
            StopCheckResponseTime();
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsConnected = false;
                ConnectFailedMsg = "ConnectedError";
            });
            _working = false;
        }

        private void StopCheckResponseTime()
        {
            _executeApiTask?.StopCheckResponseTime();
            _executeProbeApplicationTask?.StopCheckResponseTime();
        }

        private async void OnGetScreenShot(object obj)
        {
            // The guard flag stops overlapping screenshot requests. It is cleared by the
            // screenshot task's state change or by an exception.
            if (!CheckServerStatus() || !IsConnected || _isGetingScreenShot)
                return;

            try
            {
                _isGetingScreenShot = true;
                await GetScrrenshot();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Execute GetTerminalScreenShot error:{ex}");
                _isGetingScreenShot = false;
                _uiManager.ShowHintMessage("GetScreenshotError");
            }
        }

        private async Task GetScrrenshot()
        {
            if (_getScreenshotTask == null)
            {
                // Created once per view model and reused for every screenshot.
                _getScreenshotTask = new GetScreenshotTask(_terminalDetail);
            }

            // The task instance is reused, so the handler is removed before it is added again and
            // each state change runs OnTaskStateChanged once.
            _getScreenshotTask.StateChanged -= OnTaskStateChanged;
            _getScreenshotTask.StateChanged += OnTaskStateChanged;
            await _getScreenshotTask.Excute();
        }

        private async void OnConnectTerminal(object obj)
        {
            // Only reconnects when the server is reachable and the terminal is not already
            // connected.
            if (!CheckServerStatus())
                return;
            if (IsConnected)
            {
                return;
            }

            ConnectFailedMsg = string.Empty;
            ConnectStateMsg = ConnectingMessage;
            if (_connectTask != null)
            {
                // The earlier attempt's task is unsubscribed, so a late state change from it
                // cannot overwrite the result of the new attempt.
                _connectTask.StateChanged -= OnConnectStateChanged;
            }

            _connectTask = new ConnectTask(_terminalDetail);
            _connectTask.StateChanged += OnConnectStateChanged;
            await _connectTask.Excute();
        }

        private void OnConnectStateChanged(object sender, EventArgs e)
        {
            // Finished counts as success: the session is marked connected, the caller's action
            // runs, and BeginRemoteControl restarts the video and refresh. Any other status shows
            // the task's DetailType as the failure message.
            if (_connectTask.TaskStatus.TaskStatus == TaskStatus.Finished)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    ConnectFailedMsg = string.Empty;
                    IsConnected = true;
                });
                _updateTerminalToConnectAction.Invoke();
                BeginRemoteControl();
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    ConnectFailedMsg = _connectTask.TaskStatus.DetailType.ToString();
                    IsConnected = false;
                });
            }
        }

        private void StartCheckLiveState()
        {
            // Runs on a thread pool thread. The wait normally times out after 20 seconds, because
            // during the window only DoDispose signals the event, and in that case no fallback
            // runs.
            Task.Run(() =>
            {
                _liveDisconnectCounnter = 2;
                _waitEvent.Reset();
                if (!_waitEvent.WaitOne(20000))
                {
                    // A missing player or one still Connecting after 20 seconds means the video
                    // never started, so screenshot mode starts regardless of the counter.
                    if (TerminalPlayer == null ||
                        TerminalPlayer.TerminalVideoStatus == LiveStatus.Connecting)
                    {
                        OnCheckScreenShotMode();
                        _waitEvent.Set();
                    }
                    else
                    {
                        if (_liveDisconnectCounnter <= 0)
                        {
                            OnCheckScreenShotMode();
                        }

                        // The event is signaled again in both branches, so a later
                        // NoMediaDataReceived status can open a new window.
                        _waitEvent.Set();
                    }
                }
            });
        }

        /// <summary>
        /// The video request and the refresh start independently; the refresh still passes through
        /// CanExecute and may be refused.
        /// </summary>
        private void BeginRemoteControl()
        {
            PlayTerminalVideo(_terminalDetail.Id);
            OnRefreshCommandExecuted(null);
        }

        private async void PlayTerminalVideo(string terminalId)
        {
            try
            {
                // RequestLive runs on a thread pool thread; a null player leaves TerminalPlayer
                // unchanged and starts no live-state check.
                var player = await Task.Run(() => _liveUsManager.UltrasonicMachineLive.RequestLive(
                    new TerminalInfo {Id = terminalId},
                    FeatureSource.Service));
                if (player != null)
                {
                    TerminalPlayer = new TerminalPlayerViewModel(player);
                    StartCheckLiveState();
                    Logger.WriteLineInfo("TerminalPlayer Created");
                }
            }
            catch (Exception e)
            {
                // A failed live request goes straight to screenshot mode.
                OnCheckScreenShotMode();
                Logger.WriteLineError($"PlayTerminalVideo when initialized, ex:{e}");
            }
        }

        /// <summary>
        /// Only while connected, this shows the screenshot command, hides the player, takes one
        /// screenshot and quits the live stream. From then on OnVideoStatusChanged ignores statuses
        /// until an abnormal disconnect hides the command again.
        /// </summary>
        private void OnCheckScreenShotMode()
        {
            try
            {
                if (!IsConnected) return;
                GetScreenShotCommand.IsVisible = true;
                if (TerminalPlayer != null)
                {
                    TerminalPlayer.IsVisible = false;
                }
                OnGetScreenShot(null);
                _liveUsManager.UltrasonicMachineLive.QuitLive(_terminalDetail?.Id,
                    FeatureSource.Service);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start screen mode error {e}");
            }
        }

        private void OnTerminalDisconnect(object sender, DisconnectArgs e)
        {
            try
            {
                // Disconnects of other terminals are ignored; for this terminal, _working is
                // cleared so commands are not blocked after a reconnect.
                if (e.TerminalId == _terminalDetail.Id)
                {
                    _working = false;
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsConnected = false;
                        IsBusy = false;
                    });
                    switch (e.Type)
                    {
                        case DisconnectType.Force:
                            ConnectFailedMsg = DetailType.ForceDisconnect.ToString();
                            break;
                        case DisconnectType.Auto:
                            ConnectFailedMsg = DetailType.AutoDisconnect.ToString();
                            break;
                        case DisconnectType.Abnormal:
                            ConnectFailedMsg = DetailType.AbnormalDisconnect.ToString();
                            // Only an abnormal disconnect restores the video view; Force and Auto
                            // keep whichever view was shown.
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                GetScreenShotCommand.IsVisible = false;
                                if (TerminalPlayer != null)
                                {
                                    TerminalPlayer.IsVisible = true;
                                }
                            });
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Handle OnTerminalDisconnect in RemoteServiceLiveViewModel error:{ex}");
            }
        }

        /// <summary>
        /// API requests raised through the ExApiTaskHelper instance run here only when CanExecute
        /// allows, with their path, argument and loop count passed on unchanged.
        /// </summary>
        private async void OnExApiTaskHelperExecuteApiEventHappened(object sender, ExecuteApiEventArgs e)
        {
            if (!CanExecute()) return;
            try
            {
                _working = true;
                IsProcessing = true;
                await ExecuteApiCommand(e.Path, e.Obj, e.Loops);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Execute api command error:{ex}");
                _working = false;
                IsProcessing = false;
            }
        }

        private bool CanExecute()
        {
            // A false result from CheckServerStatus also shows the "ServerDisconnected" hint to
            // the user.
            return CheckServerStatus() && IsConnected && !_working;
        }

        private async void OnUpdateProbeApplicationExecute(string path, string args)
        {
            if (!CanExecute()) return;
            try
            {
                _working = true;
                IsProcessing = true;
                // The progress indicator starts before the probe/application command and is
                // stopped by OnTaskStateChanged when the API task ends, or in the catch below.
                _selectedApplicationItemViewModel?.DoProcessAction();
                await ExecuteProbeApplicationApiCommand(path, args);
                // After changing a probe or application, a full API refresh is requested, because
                // the available modes depend on that selection. int.MaxValue is passed as the
                // argument, the value ExecuteApiTask also sends for a null argument, with one loop.
                await ExecuteApiCommand(null, int.MaxValue);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Execute update probes and applications command error:{ex}");
                _working = false;
                IsProcessing = false;
                _selectedApplicationItemViewModel?.StopProcessAction();
            }
        }

        /// <summary>
        /// Each call creates a new task and unsubscribes the previous one, so only the newest
        /// task's state changes are handled and UpdateApiInfos reads that newest task's results.
        /// </summary>
        private async Task ExecuteApiCommand(string path, object args, int loops = 1)
        {
            if (_executeApiTask != null)
            {
                _executeApiTask.StateChanged -= OnTaskStateChanged;
            }

            _executeApiTask = new ExecuteApiTask(_terminalDetail, path, args, loops);
            _executeApiTask.StateChanged += OnTaskStateChanged;
            await _executeApiTask.Excute();
        }

        /// <summary>
        /// Follows the same replace-and-resubscribe pattern as ExecuteApiCommand;
        /// UpdateProbeApplications reads the newest task's ProbeApplicationInfo.
        /// </summary>
        private async Task ExecuteProbeApplicationApiCommand(string path, string args)
        {
            if (_executeProbeApplicationTask != null)
            {
                _executeProbeApplicationTask.StateChanged -= OnTaskStateChanged;
            }

            _executeProbeApplicationTask = new ExecuteProbeApplicationTask(_terminalDetail, path, args);
            _executeProbeApplicationTask.StateChanged += OnTaskStateChanged;
            await _executeProbeApplicationTask.Excute();
        }

        private bool CheckServerStatus()
        {
            // The manager is looked up on every call instead of using the stored field, and each
            // failure shows a hint, including the checks in DoDispose.
            var ivCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            if (!ivCloudClientManager.IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }

            return true;
        }

        private void OnTaskStateChanged(object sender, EventArgs e)
        {
            // Any state change of any of the three task types clears _working, so the next command
            // can start.
            _working = false;
            if (sender is ExecuteApiTask apiTask)
            {
                // The API task ends every busy and progress state whatever its result; only
                // Finished merges its data.
                IsBusy = false;
                IsProcessing = false;
                ParametersUpdating = false;
                _selectedApplicationItemViewModel?.StopProcessAction();
                if (apiTask.TaskStatus.TaskStatus == TaskStatus.Finished)
                {
                    UpdateApiInfos();
                }
            }
            else if (sender is ExecuteProbeApplicationTask probeApplicationTask)
            {
                // On success the busy state is left on, because a refresh and a probe/application
                // change both go on to run an API task, whose end clears it.
                if (probeApplicationTask.TaskStatus.TaskStatus == TaskStatus.Finished)
                {
                    UpdateProbeApplications();
                }
                else
                {
                    IsBusy = false;
                    IsProcessing = false;
                }
            }
            else if (sender is GetScreenshotTask getScreenshotTask)
            {
                // The guard flag is cleared on every outcome, and a hint with the task's
                // DetailType is shown on both success and failure.
                _isGetingScreenShot = false;
                if (getScreenshotTask.TaskStatus.TaskStatus == TaskStatus.Finished)
                {
                    ScreenShotSource = getScreenshotTask.ScreenShotSource;
                }

                _uiManager.ShowHintMessage(getScreenshotTask.TaskStatus.DetailType.ToString());
            }
        }

        private void UpdateProbeApplications()
        {
            try
            {
                _probeApplicationUpdating = true;
                // No probe information disables the setting command and empties Probes; the
                // finally block still clears the updating flag after this early return.
                if (_executeProbeApplicationTask.ProbeApplicationInfo == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        ProbeAndApplicationSettingCommand.IsEnabled = false;
                        Probes.Clear();
                    });
                    return;
                }

                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // The setting command is enabled only when the terminal reports a non-empty
                    // active probe.
                    ProbeAndApplicationSettingCommand.IsEnabled = !string.IsNullOrEmpty(_executeProbeApplicationTask
                        .ProbeApplicationInfo
                        .ActiveProbe);
                });

                List<ProbeInfo> probes = _executeProbeApplicationTask.ProbeApplicationInfo.Probes;
                // Merging is keyed by probe Name. For example, with Probes {A, B} and reported {B,
                // C}, A is removed, B is updated in place, and C is added.
                IEnumerable<ProbeViewModel> removedProbes =
                    Probes.Where(a => probes.All(p => p.Name != a.Name)).ToList();
                foreach (ProbeViewModel removedApplication in removedProbes)
                {
                    _platformManager.MainDispatcher.Invoke(() => { Probes.Remove(removedApplication); });
                }

                foreach (ProbeInfo probeInfo in probes)
                {
                    ProbeViewModel existedProbe = Probes.FirstOrDefault(m => m.Name == probeInfo.Name);
                    if (existedProbe == null)
                    {
                        _platformManager.MainDispatcher.Invoke(() => { Probes.Add(new ProbeViewModel(probeInfo)); });
                    }
                    else
                    {
                        _platformManager.MainDispatcher.Invoke(() => { existedProbe.Update(probeInfo); });
                    }
                }

                // The active probe and its active application are selected while
                // _probeApplicationUpdating is true, so the setters do not send them back. A name
                // or id with no match selects null.
                SelectedProbe = Probes.FirstOrDefault(p => p.Name == _executeProbeApplicationTask.ProbeApplicationInfo
                    .ActiveProbe);
                if (SelectedProbe != null)
                {
                    SelectedProbe.SelectedApplication =
                        SelectedProbe.Applications.FirstOrDefault(a =>
                            a.Id == _executeProbeApplicationTask.ProbeApplicationInfo.ActiveApplication);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Update probes and applications error:{e}");
            }
            finally
            {
                _probeApplicationUpdating = false;
            }
        }

        private void UpdateApiInfos()
        {
            _apiUpdating = true;
            // Modes are matched by Description against Item2 of GetDescriptionAndKey: stale
            // entries are removed first, then new ones are added and existing ones updated.
            List<ApiInfoViewModel> removedModes =
                Modes.Where(m =>
                        _executeApiTask.ModeApiInfos.All(i => i.GetDescriptionAndKey().Item2 != m.Description))
                    .ToList();
            foreach (ApiInfoViewModel apiInfoViewModel in removedModes)
            {
                _platformManager.MainDispatcher.Invoke(() => { Modes.Remove(apiInfoViewModel); });
            }

            foreach (ApiInfo modeApiInfo in _executeApiTask.ModeApiInfos)
            {
                ApiInfoViewModel modeViewModel =
                    Modes.FirstOrDefault(m => m.Description == modeApiInfo.GetDescriptionAndKey().Item2);
                if (modeViewModel == null)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                        Modes.Add(new ApiInfoViewModel(modeApiInfo, null)));
                }
                else
                {
                    modeViewModel.Update(modeApiInfo);
                }
            }

            // The "Freeze" toggle state is read once and passed to every ModeViewModel created or
            // updated below.
            var freezeApi =
                Modes.FirstOrDefault(m => m.Description == "Freeze");
            var isfreezed = false;
            if (freezeApi?.ActionViewModel is ToggleActionViewModel actionViewModel)
            {
                isfreezed = actionViewModel.IsChecked;
            }

            if (Modes.Any(m => m.Is3D4DChecked()))
            {
                _platformManager.MainDispatcher.Invoke(() => { NotSupportMsg = "3D4DNotSupportRemotServiceMsg"; });
                // While a 3D/4D mode is checked and Freeze cannot run, this waits 2 seconds on the
                // current thread and refreshes again, so the cycle repeats through each new
                // UpdateApiInfos while that state lasts.
                if (freezeApi != null && !freezeApi.CanExecute)
                {
                    Thread.Sleep(2000);
                    RefreshCommand.Execute(null);
                }
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() => { NotSupportMsg = string.Empty; });
            }
            
            // Available modes are added or updated first and stale ones removed afterwards, using
            // the same Description matching as Modes.
            foreach (ApiInfo modeApiInfo in _executeApiTask.AvailableModeApiInfos)
            {
                ModeViewModel modeViewModel =
                    AvailableModes.FirstOrDefault(m => m.ApiInfoViewModel.Description == modeApiInfo.GetDescriptionAndKey().Item2);
                if (modeViewModel == null)
                {
                    ApiInfoViewModel apiInfoViewModel = new ApiInfoViewModel(modeApiInfo, null);
                    _platformManager.MainDispatcher.Invoke(() =>
                        AvailableModes.Add(new ModeViewModel(apiInfoViewModel, _executeApiTask.KeyBoardApiInfos, _executeApiTask.FunctionApiInfos, isfreezed)));
                }
                else
                {
                    modeViewModel.Update(modeApiInfo, _executeApiTask.KeyBoardApiInfos, _executeApiTask.FunctionApiInfos, isfreezed);
                }
            }
            List<ModeViewModel> removedModes2 = AvailableModes.Where(m =>
                _executeApiTask.AvailableModeApiInfos.All(i => i.GetDescriptionAndKey().Item2 != m.ApiInfoViewModel.Description)).ToList();
            foreach (ModeViewModel modeViewModel in removedModes2)
            {
                _platformManager.MainDispatcher.Invoke(() => AvailableModes.Remove(modeViewModel));
            }

            // The terminal marks the current mode with DisplayValue "Checked", matched
            // case-insensitively through ToLower. With no checked entry, SelectedMode stays as it
            // was; a checked entry with no match sets it to null.
            ApiInfo selectedModeApi =
                _executeApiTask.AvailableModeApiInfos.FirstOrDefault(i => i.DisplayValue == "Checked");
            if (selectedModeApi != null)
            {
                SelectedMode = AvailableModes.FirstOrDefault(m =>
                    selectedModeApi.GetDescriptionAndKey().Item2.ToLower() ==
                    m.ApiInfoViewModel.Description.ToLower());
            }
            _apiUpdating = false;
        }

        /// <summary>
        /// Refresh loads probes and applications first, then the full API data with int.MaxValue
        /// and one loop. IsBusy stays set until the API task's state change clears it.
        /// </summary>
        private async void OnRefreshCommandExecuted(object obj)
        {
            if (!CanExecute()) return;
            try
            {
                _working = true;
                IsBusy = true;
                ParametersUpdating = false;
                await ExecuteProbeApplicationApiCommand(null, null);
                await ExecuteApiCommand(null, int.MaxValue);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _working = false;
                Logger.WriteLineError($"Refresh Command Executed error:{ex}");
            }
        }

        protected override async void DoDispose()
        {
            try
            {
                // Releases a pending live-state wait so its thread-pool task ends without falling
                // back to screenshots.
                _waitEvent.Set();
                if (_executeApiTask != null)
                {
                    // Response-time checks stop first. Each task is then cancelled on the terminal
                    // only while both the server and the terminal are connected, and its handler
                    // is removed in every case so late state changes are ignored.
                    _executeApiTask.StopCheckResponseTime();
                    if (CheckServerStatus() && IsConnected)
                    {
                        await _executeApiTask.Cancel();
                    }

                    _executeApiTask.StateChanged -= OnTaskStateChanged;
                }

                if (_connectTask != null)
                {
                    _connectTask.StateChanged -= OnConnectStateChanged;
                }

                if (_executeProbeApplicationTask != null)
                {
                    _executeProbeApplicationTask.StopCheckResponseTime();
                    if (CheckServerStatus() && IsConnected)
                    {
                        await _executeProbeApplicationTask.Cancel();
                    }

                    _executeProbeApplicationTask.StateChanged -= OnTaskStateChanged;
                }

                if (_getScreenshotTask != null)
                {
                    if (CheckServerStatus() && IsConnected)
                    {
                        await _getScreenshotTask.Cancel();
                    }

                    _getScreenshotTask.StateChanged -= OnTaskStateChanged;
                }

                // Going through the setter takes the player off live and unsubscribes its video
                // status handler.
                TerminalPlayer = null;
                _vCloudClientManager.AccountRelogining -= OnAccountRelogining;
                _vCloudClientManager.AccountRelogin -= OnAccountRelogin;
                _apiHelper.ExecuteApiEventHappened -= OnExApiTaskHelperExecuteApiEventHappened;
                _remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnect;
                _remoteManagementManager.RemoteControlTerminalId = string.Empty;
                base.DoDispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Dispose RemoteServiceLiveViewModel error {ex}");
            }
        }

        protected override void OnClosedRequest()
        {
            // Disposes before the base close handling runs.
            Dispose();
            base.OnClosedRequest();
        }
    }
}
