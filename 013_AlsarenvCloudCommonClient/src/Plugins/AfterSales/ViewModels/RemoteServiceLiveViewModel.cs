/*
 * Runs a modal remote-service session for one terminal: it requests a live video stream, loads the
 * terminal's probes, applications and control APIs, and sends the user's parameter changes back as
 * remote tasks. Each remote action is wrapped in a task object (connect, execute API,
 * probe/application, screenshot) whose StateChanged event is routed into OnTaskStateChanged or
 * OnConnectStateChanged. A refresh first runs a probe/application task; when that succeeds, an API
 * task follows, and its success rebuilds Modes and AvailableModes. The _working flag lets only one
 * command run at a time. When video never starts or keeps dropping, the page falls back to
 * on-demand screenshots. Dispose cancels unfinished tasks and detaches every event handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels.Actions;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// Suppresses the dispose-ownership analysis warning for the whole class, which creates tasks,
    /// commands and child view models in many places.
    /// </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "<Pending>")]
    public class RemoteServiceLiveViewModel : ModalPageViewModel, IRemoteServiceLiveViewModel
    {
        /// <summary>
        /// Starts signaled and acts as a gate for the live-state watcher. StartCheckLiveState
        /// resets it while a watcher waits. OnVideoStatusChanged starts a new watcher only when it
        /// can pass the gate within 10 ms. The watcher sets it again when it finishes, and
        /// DoDispose sets it to release a waiting watcher.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(true);
        /// <summary>
        /// Keys written to ConnectStateMsg by the IsConnected setter and by OnConnectTerminal.
        /// </summary>
        private const string TerminalConnected = "RemoteControlConnected";
        private const string TerminalDisConnected = "RemoteControlDisConnected";
        private const string ConnectingMessage = "ConnectingMessage";
        /// <summary>
        /// Shared helper whose ExecuteApiEventHappened requests are run against this terminal; the
        /// subscription is removed in DoDispose.
        /// </summary>
        private readonly ExApiTaskHelper _apiHelper;
        private readonly ILiveUSManager _liveUsManager;
        private readonly IPlatformManager _platformManager;
        private readonly IRemoteManagementManager _remoteManagementManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// True while a command is in flight; CanExecute refuses new commands until a task state
        /// change, a relogin, a terminal disconnect or an exception clears it.
        /// </summary>
        private bool _working;
        /// <summary>
        /// The controlled terminal; its Id selects the video stream, filters disconnect events and
        /// is passed to every task.
        /// </summary>
        private readonly TerminalDetail _terminalDetail;
        /// <summary>
        /// Current API and probe/application tasks; each call builds a new one and detaches the old
        /// one's handler, so only the latest task can report.
        /// </summary>
        private ExecuteApiTask _executeApiTask;
        private ExecuteProbeApplicationTask _executeProbeApplicationTask;
        /// <summary>
        /// Created once and reused for every screenshot.
        /// </summary>
        private GetScreenshotTask _getScreenshotTask;
        /// <summary>
        /// Each watcher resets this to 2, and every DisConnect status subtracts 1. If it is 0 or
        /// below when the watcher's 20-second wait ends, screenshot mode starts. Example: a watcher
        /// starts at 2, and two DisConnect events arrive within the wait, giving 2 → 1 → 0, so the
        /// fallback runs.
        /// </summary>
        private int _liveDisconnectCounnter = 2;
        private ModeViewModel _selectedMode;
        private bool _isConnected;
        private string _connectStateMsg;
        private ConnectTask _connectTask;
        private string _connectFailedMsg;
        private ProbeViewModel _selectedProbe;
        /// <summary>
        /// True while UpdateProbeApplications syncs Probes, so that its own SelectedProbe and
        /// SelectedApplication assignments are not sent back to the terminal as user changes.
        /// </summary>
        private bool _probeApplicationUpdating;
        private byte[] _screenShotSource;
        /// <summary>
        /// Callback invoked after a successful reconnect.
        /// </summary>
        private readonly Action _updateTerminalToConnectAction;
        private bool _isProcessing;
        /// <summary>
        /// Holds either the selected probe or the selected application; its processing indicator is
        /// started before a probe/application request and stopped when the request ends or fails.
        /// </summary>
        private ApplicationItemViewModel _selectedApplicationItemViewModel;
        private bool _parametersUpdating;
        /// <summary>
        /// True during UpdateApiInfos, so that SelectedMode changes made by the sync do not set
        /// ParametersUpdating.
        /// </summary>
        private bool _apiUpdating;
        /// <summary>
        /// Re-entrancy guard for screenshot requests.
        /// </summary>
        private bool _isGetingScreenShot;
        private string _notSupportMsg;

        /// <summary>
        /// Resolves the managers, builds the commands and, through BeginRemoteControl, immediately
        /// starts video and a refresh. The mode and parameter commands and LiveArea are created
        /// only on Android and iOS; on other platforms those properties stay null.
        /// </summary>
        public RemoteServiceLiveViewModel(TerminalDetail terminalDetail, Action updateTerminalToConnectAction)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _updateTerminalToConnectAction = updateTerminalToConnectAction;
            // The session starts as connected. The setter reads _platformManager.OSType, so this
            // must follow its assignment. With true, the setter does not touch
            // ProbeAndApplicationSettingCommand, which is still null here.
            IsConnected = true;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            Modes = new global::System.Collections.ObjectModel.ObservableCollection<ApiInfoViewModel>();
            AvailableModes = new global::System.Collections.ObjectModel.ObservableCollection<ModeViewModel>();
            Probes = new global::System.Collections.ObjectModel.ObservableCollection<ProbeViewModel>();
            _apiHelper = ExApiTaskHelper.GetInstance();
            _apiHelper.ExecuteApiEventHappened += OnExApiTaskHelperExecuteApiEventHappened;
            _terminalDetail = terminalDetail;
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            RefreshCommand = new ButtonCommand(OnRefreshCommandExecuted, "Refresh", null);
            ConnectCommand = new ButtonCommand(OnConnectTerminal, "ConnectTerminal", null);
            GetScreenShotCommand = new ButtonCommand(OnGetScreenShot, "GetScreenShotCmdMsg", null) { IsVisible = false };
            // Visible only for terminals valid for script-engine remote maintenance;
            // UpdateProbeApplications enables it once the terminal reports an active probe.
            ProbeAndApplicationSettingCommand = new ButtonCommand(ShowProbeApplicationSettingWindow, "ApplicationSelection", null) { IsEnabled = false, IsVisible = _terminalDetail.IsValidForScriptEngineRemoteMaintain() };
            GetScreenShotCommand = new ButtonCommand(OnGetScreenShot, "GetScreenShotCmdMsg", null) { IsVisible = false };
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnect;
            // Marks this terminal as the one under remote control; DoDispose resets it to an empty
            // string in its finally block.
            _remoteManagementManager.RemoteControlTerminalId = terminalDetail.Id;
            // Runs before the relogin handlers and the mobile commands are set up; the refresh it
            // starts passes CanExecute only if the server is connected.
            BeginRemoteControl();
            _vCloudClientManager.AccountRelogining += OnAccountRelogining;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;

            if (_platformManager.OSType == OSType.Android || _platformManager.OSType == OSType.IOS)
            {
                FreezeCommand = new ButtonCommand(OnFreezeCommandAsync, "Freeze", null);
                MModelCommand = new ButtonCommand(OnMModelCommandAsync, "MMdodel", null);
                CModelCommand = new ButtonCommand(OnCModelCommandAsync, "CMdodel", null);
                PWModelCommand = new ButtonCommand(OnPWModelCommandAsync, "PWMdodel", null);
                HARModelCommand = new ButtonCommand(OnHARModelCommandAsync, "HARModel", null);
                DepthModelCommand = new ButtonCommand(OnDepthModelCommandAsync, "DepthModel", null);
                HARUpCommand = new ButtonCommand(OnHARUpCommandAsync, "", null);
                HARDownCommand = new ButtonCommand(OnHARDownCommandAsync, "", null);
                DepthUpCommand = new ButtonCommand(OnDepthUpCommandAsync, "", null);
                DepthDownCommand = new ButtonCommand(OnDepthDownCommandAsync, "", null);
                // The cast throws if the live manager's object is not a
                // MobileUltrasonicMachineLive.
                _ultrasonicMachineLive = (MobileUltrasonicMachineLive)_liveUsManager.UltrasonicMachineLive;
                LiveArea = new Plugins.LiveUS.ViewModels.MobileUsLiveAreaViewModel(_ultrasonicMachineLive, true);
            }
        }
        /// <summary>
        /// Sends 1 to the Harmonic API. The plain model command sends 0 to the same path, and the
        /// Down command sends -1. _isModelParameter is cleared so that the following UpdateApiInfos
        /// leaves the mode flags alone.
        /// </summary>
        private async void OnHARUpCommandAsync(object obj)
        {
            _isModelParameter = false;
            OnModelChange(hARModelIsSelected: true);

            var api = Modes.FirstOrDefault(x => x.Description == "Harmonic");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, 1);
            }
        }
        /// <summary>
        /// When no mode is selected, a Harmonic request with 0 goes first. SelectedMode is set only
        /// by UpdateApiInfos after an API task succeeds, so the check below finds a mode only if
        /// that has already happened by the time the await returns.
        /// </summary>
        private async void OnDepthUpCommandAsync(object obj)
        {
            _isModelParameter = false;
            OnModelChange(depthModelIsSelected: true);
            if (_selectedMode == null)
            {
                var harApi = Modes.FirstOrDefault(x => x.Description == "Harmonic");
                if (harApi != null)
                {
                    await ExecuteApiCommand(harApi.Path, 0);
                }
            }

            // Stops when there are still no groups; otherwise Any() below runs on the first group.
            if (_selectedMode == null || _selectedMode.Groups.Count() == 0)
            {
                return;
            }
            // The Depth API is looked up only in the first group of the selected mode.
            var apis = _selectedMode.Groups.FirstOrDefault();
            if (apis.Any())
            {
                var api = apis.FirstOrDefault(x => x.Description == "Depth");
                if (api != null)
                {
                    await ExecuteApiCommand(api.Path, 1);
                }
            }
        }
        private async void OnDepthDownCommandAsync(object obj)
        {
            _isModelParameter = false;
            OnModelChange(depthModelIsSelected: true);
            if (_selectedMode == null)
            {
                var harApi = Modes.FirstOrDefault(x => x.Description == "Harmonic");
                if (harApi != null)
                {
                    await ExecuteApiCommand(harApi.Path, 0);
                }
            }

            if (_selectedMode == null || _selectedMode.Groups.Count() == 0)
            {
                return;
            }
            var apis = _selectedMode.Groups.FirstOrDefault();
            if (apis.Any())
            {
                var api = apis.FirstOrDefault(x => x.Description == "Depth");
                if (api != null)
                {
                    await ExecuteApiCommand(api.Path, -1);
                }
            }
        }
        /// <summary>
        /// Same as the Up command, but it sends -1 to the Harmonic path.
        /// </summary>
        private async void OnHARDownCommandAsync(object obj)
        {
            _isModelParameter = false;
            OnModelChange(hARModelIsSelected: true);

            var api = Modes.FirstOrDefault(x => x.Description == "Harmonic");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, -1);
            }
        }
        private async void OnHARModelCommandAsync(object obj)
        {
            _isModelParameter = false;
            OnModelChange(hARModelIsSelected: true);

            var api = Modes.FirstOrDefault(x => x.Description == "Harmonic");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, 0);
            }
        }
        private async void OnDepthModelCommandAsync(object obj)
        {
            _isModelParameter = false;
            OnModelChange(depthModelIsSelected: true);
            // The null-conditional chain skips the request when no mode, group or Depth entry
            // exists. Unlike Up and Down, this command sends no Harmonic request first.
            var api = _selectedMode?.Groups.FirstOrDefault()?.FirstOrDefault(x => x.Description == "Depth");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, 0);
            }
        }
        /// <summary>
        /// Sets _isModelParameter, so after the API task succeeds UpdateApiInfos derives the
        /// selected-mode flag from the terminal's reported mode instead of setting it here. The CF,
        /// M and Freeze commands work the same way.
        /// </summary>
        private async void OnPWModelCommandAsync(object obj)
        {
            _isModelParameter = true;
            var api = Modes.FirstOrDefault(x => x.Description == "PW");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, 0);
            }
        }
        private async void OnCModelCommandAsync(object obj)
        {
            _isModelParameter = true;
            var api = Modes.FirstOrDefault(x => x.Description == "CF");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, 0);
            }
        }
        private async void OnMModelCommandAsync(object obj)
        {
            _isModelParameter = true;
            var api = Modes.FirstOrDefault(x => x.Description == "M");
            if (api != null)
            {
                await ExecuteApiCommand(api.Path, 0);
            }
        }
        private async void OnFreezeCommandAsync(object obj)
        {
            _isModelParameter = true;
            var api = Modes.FirstOrDefault(x => x.Description == "Freeze");
            if (api != null)
            {
                // Freeze is the only request sent with null arguments.
                await ExecuteApiCommand(api.Path, null);
            }
        }
        /// <summary>
        /// Makes each named flag true and every other flag false. HARModelIsSelected and
        /// DepthModelIsSelected are auto-properties, so their notifications are raised here; the
        /// other setters raise their own.
        /// </summary>
        private void OnModelChange(bool pWModelIsSelected = false, bool cModelIsSelected = false, bool mModelIsSelected = false, bool freezeModelIsSelected = false, bool depthModelIsSelected = false, bool hARModelIsSelected = false)
        {
            if (this.HARModelIsSelected != hARModelIsSelected) {
                this.HARModelIsSelected = hARModelIsSelected;
                this.OnPropertyChanged(() => this.HARModelIsSelected);
            }

            // While frozen, only the Harmonic flag follows the request and the other flags keep
            // their values.
            if (_isfreezed)
            {
                return;
            }

            if (PWModelIsSelected != pWModelIsSelected)
            {
                PWModelIsSelected = pWModelIsSelected;
            }
            if (CModelIsSelected != cModelIsSelected)
            {
                CModelIsSelected = cModelIsSelected;
            }
            if (MModelIsSelected != mModelIsSelected)
            {
                MModelIsSelected = mModelIsSelected;
            }
            if (DepthModelIsSelected != depthModelIsSelected)
            {
                DepthModelIsSelected = depthModelIsSelected;
                this.OnPropertyChanged(() => this.DepthModelIsSelected);
            }
            if (FreezeModelIsSelected != freezeModelIsSelected)
            {
                FreezeModelIsSelected = freezeModelIsSelected;
            }
        }

        /// <summary>
        /// A user's application choice is sent as an "Application" request with the application Id;
        /// choices made during a sync are ignored.
        /// </summary>
        private void OnSelectedApplicationChanged(object sender, EventArgs e)
        {
            if (_probeApplicationUpdating)
            {
                return;
            }
            _selectedApplicationItemViewModel = SelectedProbe.SelectedApplication;
            OnUpdateProbeApplicationExecute("Application", SelectedProbe.SelectedApplication.Id);
        }

        /// <summary>
        /// The refresh runs after the settings page has closed, so changes made on that page are
        /// reloaded.
        /// </summary>
        private async void ShowProbeApplicationSettingWindow(object obj)
        {
            var pageViewModel = new ProbeApplicationSettingPageViewModel(_terminalDetail);
            await _uiManager.ShowPageAsync<IProbeApplicationSettingPageViewModel>(pageViewModel, false, false, null, false);
            Logger.WriteLineInfo("ShowProbeApplicationSettingWindow-RefreshCommand");
            RefreshCommand.Execute(null);
        }

        /// <summary>
        /// ParametersUpdating mirrors the IsProcessing value of the selected mode's action on any
        /// property change of that action.
        /// </summary>
        private void OnSelectedModeActionPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            ParametersUpdating = SelectedMode.ApiInfoViewModel.ActionViewModel.IsProcessing;
        }

        private void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            // Does nothing for terminals without script-engine remote maintenance, while
            // disconnected, or once screenshot mode is on.
            if (!_terminalDetail.IsValidForScriptEngineRemoteMaintain() || !IsConnected)
            {
                return;
            }

            if (GetScreenShotCommand.IsVisible)
            {
                return;
            }
            // A Living status switches to screenshot mode unless the login source is
            // CommonMachine. CheckServerStatus also shows a hint when the server is down.
            if (CheckServerStatus() && e.Status == LiveStatus.Living)
            {
                if (_platformManager.LoginSource != LoginSource.CommonMachine)
                {
                    OnCheckScreenShotMode();
                }
                return;
            }
            // A DisConnect starts a watcher only if none is waiting, which is tested by a 10 ms
            // wait on the gate, then counts down toward the fallback.
            if (e.Status == LiveStatus.DisConnect)
            {
                if (_waitEvent.WaitOne(10))
                {
                    StartCheckLiveState();
                }
                _liveDisconnectCounnter--;
            }
        }
        /// <summary>
        /// Reconnects after a relogin; OnConnectTerminal does nothing if IsConnected is still true.
        /// </summary>
        private void OnAccountRelogin(object sender, EventArgs e)
        {
            ConnectCommand.Execute(null);
        }

        /// <summary>
        /// Stops the tasks' response-time checks, marks the session disconnected on the UI thread
        /// and clears _working so that later commands are not blocked.
        /// </summary>
        private void OnAccountRelogining(object sender, EventArgs e)
        {
            StopCheckResponseTime();
            _platformManager.MainDispatcher.Invoke(new Action(() =>
            {
                IsConnected = false;
                ConnectFailedMsg = "ConnectedError";
            }));

            _working = false;
        }

        private void StopCheckResponseTime()
        {
            _executeApiTask?.StopCheckResponseTime();
            _executeProbeApplicationTask?.StopCheckResponseTime();
        }

        /// <summary>
        /// Only one screenshot request runs at a time. The flag is cleared by OnTaskStateChanged,
        /// or here if the request throws.
        /// </summary>
        private async void OnGetScreenShot(object obj)
        {
            if (!CheckServerStatus() || !IsConnected)
            {
                return;
            }
            
            if (_isGetingScreenShot)
            {
                return;
            }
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

        /// <summary>
        /// Detaching before attaching keeps exactly one OnTaskStateChanged subscription on the
        /// reused task across repeated calls.
        /// </summary>
        private async Task GetScrrenshot()
        {
            if (_getScreenshotTask == null)
            {
                _getScreenshotTask = new GetScreenshotTask(_terminalDetail);
            }
            _getScreenshotTask.StateChanged -= OnTaskStateChanged;
            _getScreenshotTask.StateChanged += OnTaskStateChanged;
            await _getScreenshotTask.Excute();
        }

        /// <summary>
        /// Runs only while disconnected. It clears the old failure text, shows the connecting
        /// message and replaces the previous connect task.
        /// </summary>
        private async void OnConnectTerminal(object obj)
        {
            if (!CheckServerStatus())
            {
                return;
            }
            if (IsConnected)
            {
                return;
            }
            ConnectFailedMsg = string.Empty;
            ConnectStateMsg = ConnectingMessage;
            if (_connectTask != null)
            {
                _connectTask.StateChanged -= OnConnectStateChanged;
            }
            _connectTask = new ConnectTask(_terminalDetail);
            _connectTask.StateChanged += OnConnectStateChanged;
            await _connectTask.Excute();
        }

        /// <summary>
        /// On success, marks the session connected, notifies the owner and restarts video and a
        /// refresh. Otherwise the task's DetailType name becomes the failure message.
        /// </summary>
        private void OnConnectStateChanged(object sender, EventArgs e)
        {
            if (_connectTask.TaskStatus.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Successes)
            {
                _platformManager.MainDispatcher.Invoke(new Action(() =>
                {
                    ConnectFailedMsg = string.Empty;
                    IsConnected = true;
                }));
                _updateTerminalToConnectAction.Invoke();
                BeginRemoteControl();
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(new Action(() =>
                {
                    ConnectFailedMsg = _connectTask.TaskStatus.DetailType.ToString();
                    IsConnected = false;
                }));
            }
        }

        /// <summary>
        /// Background watcher. It resets the counter, closes the gate and waits up to 20 seconds.
        /// If the player is missing or still at None when the wait expires, it switches to
        /// screenshots; otherwise it switches only if enough DisConnect events arrived. Either way
        /// the gate is reopened.
        /// </summary>
        private void StartCheckLiveState()
        {
            Task.Run(() =>
            {
                _liveDisconnectCounnter = 2;

                _waitEvent.Reset();
                // The wait ends early only when DoDispose sets the event, and in that case nothing
                // further runs.
                if (!_waitEvent.WaitOne(20000)) //Wait for the connection for 20 seconds
                {
                    if (TerminalPlayer == null || TerminalPlayer.TerminalVideoStatus == LiveStatus.None)
                    {
                        OnCheckScreenShotMode(); //Begin to query the screen shot after the connection fails for 20 seconds
                        _waitEvent.Set();
                        return;
                    }
                    if (_liveDisconnectCounnter <= 0)
                    {
                        OnCheckScreenShotMode(); 
                    }

                    // Reopening the gate lets the next DisConnect start a fresh watcher.
                    _waitEvent.Set();
                }
            });
        }

        /// <summary>
        /// PlayTerminalVideo is async void, so the refresh starts without waiting for the video
        /// request.
        /// </summary>
        private void BeginRemoteControl()
        {
            PlayTerminalVideo(_terminalDetail.Id);
            OnRefreshCommandExecuted(null);
        }

        /// <summary>
        /// RequestLive runs on the thread pool. A null player leaves TerminalPlayer unset and
        /// starts no watcher; an exception switches to screenshot mode.
        /// </summary>
        private async void PlayTerminalVideo(string terminalId)
        {
            try
            {
                var player = await Task.Run(() =>
                {
                    return _liveUsManager.UltrasonicMachineLive.RequestLive(
                        new Managers.Interfaces.Data.TerminalInfo { Id = terminalId }, FeatureSource.ScriptEngineRemote, "", "", false, false); 
                });
                if (player != null)
                {
                    TerminalPlayer = new Plugins.LiveUS.ViewModels.TerminalPlayerViewModel(player);
                    StartCheckLiveState();
                    Logger.WriteLineInfo("TerminalPlayer Created");
                }
            }
            catch (Exception ex)
            {
                OnCheckScreenShotMode();
                Logger.WriteLineError($"PlayTerminalVideo when initialized, ex:{ex}");
            }
        }

        /// <summary>
        /// Only while connected: shows the screenshot button, hides the video, takes a first
        /// screenshot and quits the live stream for this terminal. Errors are logged and not
        /// rethrown.
        /// </summary>
        private void OnCheckScreenShotMode()
        {
            try
            {
                if (IsConnected)
                {
                    GetScreenShotCommand.IsVisible = true;
                    if (TerminalPlayer != null)
                    {
                        TerminalPlayer.IsVisible = false;
                    }
                    
                    OnGetScreenShot(null);
                    _liveUsManager.UltrasonicMachineLive.QuitLive(_terminalDetail?.Id, FeatureSource.ScriptEngineRemote);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start screen mode error {ex}");
            }
        }

        /// <summary>
        /// Ignores events for other terminals. Every matching type marks the session disconnected
        /// and clears _working and IsBusy. Offline and network types only set a message. Another
        /// device connecting also hides the screenshot button and shows the video view again.
        /// Unknown types stop after marking the session disconnected.
        /// </summary>
        private void OnTerminalDisconnect(object sender, DisconnectArgs e)
        {
            try
            {
                if (e.TerminalId == _terminalDetail.Id)
                {
                    _working = false;
                    _platformManager.MainDispatcher.Invoke(new Action(() =>
                    {
                        IsConnected = false;
                        IsBusy = false;
                    }));

                    switch (e.Type)
                    {
                        case DisconnectType.TerminalOffline:
                            ConnectFailedMsg = DetailType.TerminalOffline.ToString();
                            return;
                        case DisconnectType.NetworkInterruption:
                            ConnectFailedMsg = DetailType.NetworkError.ToString();
                            return;
                        case DisconnectType.OtherDeviceConnected:
                            ConnectFailedMsg = DetailType.UserBusy.ToString();
                            break;
                        default:
                            return;
                    }
                    _platformManager.MainDispatcher.Invoke(new Action(() =>
                    {
                        GetScreenShotCommand.IsVisible = false;
                        if (TerminalPlayer != null)
                        {
                            TerminalPlayer.IsVisible = true;
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Handle OnTerminalDisconnect in RemoteServiceLiveViewModel error:{ex}");
            }
        }

        /// <summary>
        /// Runs API requests raised through the shared helper, with the same single-command rule as
        /// local commands; the flags set here are cleared by OnTaskStateChanged or by the catch.
        /// </summary>
        private async void OnExApiTaskHelperExecuteApiEventHappened(object sender, ExecuteApiEventArgs e)
        {
            if (!CanExecute())
            {
                return;
            }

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

        /// <summary>
        /// CheckServerStatus is evaluated first, so a hint appears whenever the server is down,
        /// even if other conditions would also fail.
        /// </summary>
        private bool CanExecute()
        {
            return CheckServerStatus() && IsConnected && !_working;
        }

        /// <summary>
        /// Path is "Probe" with a probe name or "Application" with an application Id. The item's
        /// processing indicator runs until the task reports or the call throws.
        /// </summary>
        private async void OnUpdateProbeApplicationExecute(string path, string args)
        {
            if (!CanExecute())
            {
                return;
            }

            try
            {
                _working = true;
                IsProcessing = true;
                _selectedApplicationItemViewModel?.DoProcessAction();
                await ExecuteProbeApplicationApiCommand(path, args);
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
        /// Each call builds a new task with the given loop count, default 1. Detaching the previous
        /// task means late state changes from a replaced task are ignored.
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
        /// Null path and arguments, as sent by a refresh, ask for the current probe and application
        /// state.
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

        /// <summary>
        /// Besides returning the server's connection state, it shows a "ServerDisconnected" hint
        /// whenever that state is false.
        /// </summary>
        private bool CheckServerStatus()
        {
            if (!AppManager.Instance.GetManager<IvCloudClientManager>().IsConnected)
            {
                _uiManager.ShowHintMessage("ServerDisconnected");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every state change clears _working, and the sender type picks the follow-up. An API task
        /// clears the busy flags whatever its status and rebuilds the API lists on success. A
        /// probe/application task clears the busy flags only on failure.
        /// </summary>
        private async void OnTaskStateChanged(object sender, EventArgs e)
        {
            _working = false;
            ExecuteApiTask processedTask = sender as ExecuteApiTask;
            if (processedTask != null)
            {
                IsBusy = false;
                IsProcessing = false;
                ParametersUpdating = false;
                _selectedApplicationItemViewModel?.StopProcessAction();
                if (processedTask.TaskStatus.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Successes)
                {
                    UpdateApiInfos();
                    return;
                }
            }

            var processedProbeAppTask = sender as ExecuteProbeApplicationTask;
            if (processedProbeAppTask != null && processedProbeAppTask.TaskStatus.TaskStatus != Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Successes)
            {
                IsBusy = false;
                IsProcessing = false;
            }
            // On success, the probe sync is followed by an API request with a null path and
            // int.MaxValue as arguments. That request skips CanExecute, and IsBusy stays true
            // until it reports. This completes the refresh chain that OnRefreshCommandExecuted
            // begins.
            if (processedProbeAppTask != null && processedProbeAppTask.TaskStatus.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Successes)
            {
                UpdateProbeApplications();
                await ExecuteApiCommand(null, int.MaxValue);
                return;
            }

            var processedScreenshotTask = sender as GetScreenshotTask;
            if (processedScreenshotTask != null)
            {
                // The re-entrancy flag set in OnGetScreenShot is cleared here, or there when the
                // request throws, so a screenshot task that never reports a state blocks further
                // screenshots.
                _isGetingScreenShot = false;
                if (processedScreenshotTask.TaskStatus.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Successes)
                {
                    ScreenShotSource = processedScreenshotTask.ScreenShotSource;
                }
                // The hint shows the task's DetailType name for every outcome, including success.
                _uiManager.ShowHintMessage(processedScreenshotTask.TaskStatus.DetailType.ToString());
            }
        }
        /// <summary>
        /// Syncs Probes with the task's report by Name: missing ones are removed, new ones added
        /// and existing ones updated on the UI thread. The active probe and application are then
        /// selected. The _probeApplicationUpdating flag keeps those selections from being sent
        /// back, and finally always clears it.
        /// </summary>
        private void UpdateProbeApplications()
        {
            try
            {
                _probeApplicationUpdating = true;
                // With no report, settings are disabled and the probe list is emptied.
                if (_executeProbeApplicationTask.ProbeApplicationInfo == null)
                {
                    _platformManager.MainDispatcher.Invoke(new Action(() =>
                    {
                        ProbeAndApplicationSettingCommand.IsEnabled = false;
                        Probes.Clear();
                    }));
                    return;
                }
                _platformManager.MainDispatcher.Invoke(new Action(() =>
                {
                    ProbeAndApplicationSettingCommand.IsEnabled = !string.IsNullOrEmpty(_executeProbeApplicationTask.ProbeApplicationInfo.ActiveProbe);
                }));

                var newProbes = _executeProbeApplicationTask.ProbeApplicationInfo.Probes;
                // ToList takes a snapshot so that removals do not change the collection being
                // enumerated.
                foreach (var removedApplication in Probes.Where(a => newProbes.All(p => p.Name != a.Name)).ToList())
                {
                    _platformManager.MainDispatcher.Invoke(new Action(() => Probes.Remove(removedApplication)));
                }

                foreach (var probeInfo in newProbes)
                {
                    var existedProbe = Probes.FirstOrDefault(m => m.Name == probeInfo.Name);
                    if (existedProbe == null)
                    {
                        _platformManager.MainDispatcher.Invoke(new Action(() => Probes.Add(new ProbeViewModel(probeInfo))));
                    }
                    else
                    {
                        _platformManager.MainDispatcher.Invoke(new Action(() => existedProbe.Update(probeInfo)));
                    }
                }

                // Becomes null when the active probe is not in the list, and in that case no
                // application is selected.
                SelectedProbe = Probes.FirstOrDefault(p => p.Name == _executeProbeApplicationTask.ProbeApplicationInfo.ActiveProbe);
                if (SelectedProbe != null)
                {
                    SelectedProbe.SelectedApplication = SelectedProbe.Applications.FirstOrDefault(
                        a => a.Id == _executeProbeApplicationTask.ProbeApplicationInfo.ActiveApplication);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Update probes and applications error:{ex}");
            }
            finally
            {
                _probeApplicationUpdating = false;
            }
        }

        /// <summary>
        /// Syncs Modes and AvailableModes with the latest API task. Entries are matched on Item2 of
        /// GetDescriptionAndKey against Description. The method reads the freeze state, shows a
        /// notice for 3D/4D, picks the mode the terminal marks as checked and, for CommonMachine
        /// logins, updates the mode flags.
        /// </summary>
        private void UpdateApiInfos()
        {
            _apiUpdating = true;
            // Snapshot of modes that the terminal no longer reports; they are removed before new
            // ones are added or updated.
            var removedApiInfos = Modes.Where(m => _executeApiTask.ModeApiInfos.All(i => i.GetDescriptionAndKey().Item2 != m.Description)).ToList();
            foreach (var removedApiInfo in removedApiInfos)
            {
                _platformManager.MainDispatcher.Invoke(new Action(() => Modes.Remove(removedApiInfo)));
            }

            foreach (var modeApiInfo in _executeApiTask.ModeApiInfos)
            {
                ApiInfoViewModel existedModeApi = Modes.FirstOrDefault(m => m.Description == modeApiInfo.GetDescriptionAndKey().Item2);
                if (existedModeApi == null)
                {
                    _platformManager.MainDispatcher.Invoke(new Action(() => Modes.Add(new ApiInfoViewModel(modeApiInfo, null))));
                }
                else
                {
                    existedModeApi.Update(modeApiInfo);
                }
            }
            //freeze/unfreeze
            var freezeApi = Modes.FirstOrDefault(m => m.Description == FREEZE_API_KEY);
            bool isfreezed = false;
            if (freezeApi != null)
            {
                if (freezeApi.ActionViewModel is ToggleActionViewModel toggleAction)
                {
                    isfreezed = toggleAction.IsChecked;
                    // IsFreezed, which gates OnModelChange, is updated only for CommonMachine
                    // logins.
                    if (_platformManager.LoginSource == LoginSource.CommonMachine)
                    {
                        if (IsFreezed != isfreezed)
                        {
                            IsFreezed = isfreezed;
                        }
                    }
                }
            }

            if (Modes.Any(m => m.Is3D4DChecked()))
            {
                _platformManager.MainDispatcher.Invoke(new Action(() => NotSupportMsg = "3D4DNotSupportRemotServiceMsg"));
                // While 3D/4D is active and the freeze API cannot execute, this sleeps 2 seconds
                // on the calling thread and refreshes again. _working was cleared when the task
                // reported, so the refresh passes CanExecute when the server is connected and the
                // session is still connected.
                if (freezeApi != null && !freezeApi.CanExecute)
                {
                    Thread.Sleep(2000);
                    RefreshCommand.Execute(null);
                }
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(new Action(() => NotSupportMsg = string.Empty));
            }


            // Adds or updates the switchable modes, giving each the keyboard and function API
            // lists and the freeze state.
            foreach (var modeApiInfo in _executeApiTask.AvailableModeApiInfos)
            {
                ModeViewModel existedMode = AvailableModes.FirstOrDefault(m => m.ApiInfoViewModel.Description == modeApiInfo.GetDescriptionAndKey().Item2);
                if (existedMode == null)
                {
                    ApiInfoViewModel apiWrapperViewModel = new ApiInfoViewModel(modeApiInfo, null);

                    _platformManager.MainDispatcher.Invoke(new Action(() => AvailableModes.Add(new ModeViewModel(apiWrapperViewModel, _executeApiTask.KeyBoardApiInfos,
                                    _executeApiTask.FunctionApiInfos, isfreezed))));
                }
                else
                {
                    existedMode.Update(modeApiInfo, _executeApiTask.KeyBoardApiInfos, _executeApiTask.FunctionApiInfos, isfreezed);
                }
            }
            // Removes available modes whose description the terminal no longer reports.
            var newModeViewModels = AvailableModes.Where(m => _executeApiTask.AvailableModeApiInfos.All(i => i.GetDescriptionAndKey().Item2 != m.ApiInfoViewModel.Description)).ToList();
            foreach (var newModel in newModeViewModels)
            {
                _platformManager.MainDispatcher.Invoke(new Action(() => AvailableModes.Remove(newModel)));
            }

            // The terminal marks its current mode with a DisplayValue of "Checked". The match
            // ignores case, and when nothing is marked, SelectedMode keeps its previous value.
            var selectedModeApi = _executeApiTask.AvailableModeApiInfos.FirstOrDefault(i => i.DisplayValue == SELECTED);
            if (selectedModeApi != null)
            {
                SelectedMode = AvailableModes.FirstOrDefault(m => selectedModeApi.GetDescriptionAndKey().Item2.ToLower() == m.ApiInfoViewModel.Description.ToLower());
            }

            // Runs only for CommonMachine logins, when a mode is selected, not frozen, and the
            // last command was a mode command. Example: after PW is pressed and the terminal
            // reports PW as checked, PWModelIsSelected becomes true and OnModelChange clears the
            // other flags.
            if (_platformManager.LoginSource == LoginSource.CommonMachine && SelectedMode != null && !IsFreezed) {
                var modeApiInfo = SelectedMode.ApiInfoViewModel;
                if (modeApiInfo != null && _isModelParameter)
                {
                    if (modeApiInfo.Description == "CF")
                    {
                        CModelIsSelected = true;
                        OnModelChange(cModelIsSelected: CModelIsSelected);
                    }
                    else if (modeApiInfo.Description == "M")
                    {
                        MModelIsSelected = true;
                        OnModelChange(mModelIsSelected: MModelIsSelected);
                    }
                    else if (modeApiInfo.Description == "PW")
                    {
                        PWModelIsSelected = true;
                        OnModelChange(pWModelIsSelected: PWModelIsSelected);
                    }
                    else if (modeApiInfo.Description == "Harmonic")
                    {
                        HARModelIsSelected = true;
                        OnModelChange(hARModelIsSelected: HARModelIsSelected);
                    }
                    else
                    {
                        OnModelChange();
                    }
                }
            }


            _apiUpdating = false;
        }

        /// <summary>
        /// Read by OnModelChange to keep most mode flags unchanged while frozen.
        /// </summary>
        private bool _isfreezed = false;
        public bool IsFreezed { get => _isfreezed; private set {
                if (_isfreezed != value) {
                    _isfreezed = value;
                    this.OnPropertyChanged(() => this.IsFreezed);
                }
            }
        }
        private bool _cModelIsSelected;
        public bool CModelIsSelected { get => _cModelIsSelected; 
            private set { 
                if (_cModelIsSelected != value) { 
                    _cModelIsSelected = value; 
                    this.OnPropertyChanged(() => this.CModelIsSelected);
                }
            }
        }

        private bool _pWModelIsSelected;
        public bool PWModelIsSelected
        {
            get => _pWModelIsSelected;
            private set {
                if (_pWModelIsSelected != value) {
                    _pWModelIsSelected = value;
                    this.OnPropertyChanged(() => this.PWModelIsSelected);
                }
            }
        }

        private bool _mModelIsSelected;
        public bool MModelIsSelected { get => _mModelIsSelected; 
            private set {
                if (_mModelIsSelected != value) {
                    _mModelIsSelected = value;
                    this.OnPropertyChanged(() => this.MModelIsSelected);
                }
            } 
        }
        /// <summary>
        /// Auto-properties without their own notification; OnModelChange raises it for Harmonic and
        /// Depth.
        /// </summary>
        public bool HARModelIsSelected { get; private set; }
        public bool DepthModelIsSelected { get; private set; }
        public bool FreezeModelIsSelected { get; private set; }

        /// <summary>
        /// Starts the refresh chain. IsBusy stays true through the probe/application task and the
        /// API task that follows it, or until the start fails.
        /// </summary>
        private async void OnRefreshCommandExecuted(object obj)
        {
            if (!CanExecute())
            {
                return;
            }

            try
            {
                _working = true;
                IsBusy = true;
                ParametersUpdating = false;
                await ExecuteProbeApplicationApiCommand(null, null);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _working = false;
                Logger.WriteLineError($"Refresh Command Executed error:{ex}");
            }
        }

        #region Disposable
        /// <summary>
        /// Setting the event releases a waiting watcher. Each unfinished task has its response
        /// checks stopped (except the screenshot task) and is cancelled only while the server and
        /// the terminal are connected, then detached. Because this is async void, the work after
        /// each await finishes after Dispose returns. The terminal id is cleared even if an error
        /// is logged.
        /// </summary>
        protected override async void DoDispose()
        {
            try
            {
                _waitEvent.Set();

                //cancel operations
                if (_executeApiTask != null && !_executeApiTask.IsFinished())
                {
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

                if (_executeProbeApplicationTask != null && !_executeProbeApplicationTask.IsFinished())
                {
                    _executeProbeApplicationTask.StopCheckResponseTime();
                    if (CheckServerStatus() && IsConnected)
                    {
                        await _executeProbeApplicationTask.Cancel();
                    }
                    _executeProbeApplicationTask.StateChanged -= OnTaskStateChanged;
                }

                if (_getScreenshotTask != null && !_getScreenshotTask.IsFinished())
                {
                    if (CheckServerStatus() && IsConnected)
                    {
                        await _getScreenshotTask.Cancel();
                    }
                    _getScreenshotTask.StateChanged -= OnTaskStateChanged;
                }

                // The TerminalPlayer setter stops the old player and detaches its status handler.
                TerminalPlayer = null;
                _vCloudClientManager.AccountRelogining -= OnAccountRelogining;
                _vCloudClientManager.AccountRelogin -= OnAccountRelogin;
                _apiHelper.ExecuteApiEventHappened -= OnExApiTaskHelperExecuteApiEventHappened;
                _remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnect;
                base.DoDispose();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Dispose RemoteServiceLiveViewModel error {ex}");
            }
            finally
            {
                _remoteManagementManager.RemoteControlTerminalId = string.Empty;
            }
        }

        /// <summary>
        /// Disposes before the base close handling runs.
        /// </summary>
        protected override void OnClosedRequest()
        {
            Dispose();
            base.OnClosedRequest();
        }
        #endregion

        #region Propertis
        private TerminalPlayerViewModel _terminalPlayer;
        /// <summary>
        /// Moves the video status subscription from the old player, which is also set not live, to
        /// the new one.
        /// </summary>
        public TerminalPlayerViewModel TerminalPlayer
        {
            get => _terminalPlayer;
            set
            {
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

        public global::System.Collections.ObjectModel.ObservableCollection<ApiInfoViewModel> Modes { get; }

        public global::System.Collections.ObjectModel.ObservableCollection<ModeViewModel> AvailableModes { get; }

        public global::System.Collections.ObjectModel.ObservableCollection<ProbeViewModel> Probes { get; }

        public MobileUsLiveAreaViewModel LiveArea { get; set; }
        public Command FreezeCommand { get; }

        public Command MModelCommand { get; }

        public Command CModelCommand { get; }

        public Command PWModelCommand { get; }

        public Command HARModelCommand { get; }

        public Command DepthModelCommand { get; }

        public Command HARUpCommand { get; }
        public Command HARDownCommand { get; }
        public Command DepthUpCommand { get; }
        public Command DepthDownCommand { get; }
        

        /// <summary>
        /// Moves the SelectedApplicationChanged subscription to the new probe. A change made
        /// outside a sync is sent as a "Probe" request before the change notification is raised.
        /// </summary>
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

                    if (!_probeApplicationUpdating && SelectedProbe != null)
                    {
                        _selectedApplicationItemViewModel = SelectedProbe;
                        OnUpdateProbeApplicationExecute("Probe", SelectedProbe?.Name);
                    }

                    OnPropertyChanged(() => SelectedProbe);
                }
            }
        }
        /// <summary>
        /// Moves the PropertyChanged subscription to the new mode's action. A change made outside
        /// UpdateApiInfos sets ParametersUpdating, which then follows the action's IsProcessing.
        /// </summary>
        public ModeViewModel SelectedMode
        {
            get => _selectedMode;
            set
            {
                if (_selectedMode != value)
                {
                    if (!_apiUpdating)
                    {
                        ParametersUpdating = true;
                    }

                    if (_selectedMode != null)
                    {
                        _selectedMode.ApiInfoViewModel.ActionViewModel.PropertyChanged -= OnSelectedModeActionPropertyChanged;
                    }
                    _selectedMode = value;
                    if (_selectedMode != null)
                    {
                        _selectedMode.ApiInfoViewModel.ActionViewModel.PropertyChanged += OnSelectedModeActionPropertyChanged;
                    }

                    OnPropertyChanged(() => SelectedMode);
                }
            }
        }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand ConnectCommand { get; }

        /// <summary>
        /// Going disconnected disables probe/application settings; on Android and iOS it also
        /// notifies IsVisibleConnectStateMsg. ConnectStateMsg is rewritten on every assignment,
        /// even an unchanged one, so it replaces the connecting message.
        /// </summary>
        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (_isConnected != value)
                {
                    _isConnected = value;
                    if (!_isConnected)
                    {
                        ProbeAndApplicationSettingCommand.IsEnabled = false;
                    }
                    OnPropertyChanged(() => IsConnected);
                    if (_platformManager.OSType == OSType.Android || _platformManager.OSType == OSType.IOS)
                    {
                        OnPropertyChanged(() => IsVisibleConnectStateMsg);
                    }
                }
                ConnectStateMsg = _isConnected ? TerminalConnected : TerminalDisConnected;
            }
        }

        /// <summary>
        /// Derived from IsConnected; its change notification is raised only on Android and iOS.
        /// </summary>
        public bool IsVisibleConnectStateMsg => !IsConnected;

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
                // Compares array references, so every new screenshot array raises a notification
                // even if its bytes are unchanged.
                if (_screenShotSource != value)
                {
                    _screenShotSource = value;
                    OnPropertyChanged(() => ScreenShotSource);
                }
            }
        }

        /// <summary>
        /// A value indicating whether this instance is processing.
        /// </summary>        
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

        /// <summary>
        /// Set by user mode changes, mirrored from the selected mode's action, and cleared when an
        /// API task reports or a refresh starts.
        /// </summary>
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

        /// <summary>
        /// DisplayValue that marks the terminal's current mode in AvailableModeApiInfos.
        /// </summary>
        private const string SELECTED = "Checked";
        /// <summary>
        /// Description of the freeze toggle entry in Modes.
        /// </summary>
        private const string FREEZE_API_KEY = "Freeze";
        /// <summary>
        /// Set only on Android and iOS.
        /// </summary>
        private MobileUltrasonicMachineLive _ultrasonicMachineLive;
        /// <summary>
        /// Set by the mode commands and cleared by the Harmonic and Depth commands; UpdateApiInfos
        /// updates the mode flags only while it is true.
        /// </summary>
        private bool _isModelParameter;
        #endregion
    }
}
