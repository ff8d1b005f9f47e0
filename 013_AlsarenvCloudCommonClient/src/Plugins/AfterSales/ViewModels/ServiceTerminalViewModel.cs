/*
 * Provides the abstract view model behind one remote terminal in an after-sales list. It keeps the
 * terminal's details, online state and connection state, and runs one remote task at a time
 * (connect, disconnect, or a subclass task such as a patch push or file fetch) through the shared
 * `_task` field. A task reports progress through its StateChanged event. OnStateChanged passes
 * each report through the abnormal, progress and finish handlers, which marshal UI property
 * changes onto the main dispatcher. The Working flag is mirrored into the remote management
 * manager's list of busy terminals. Disconnect events from that manager and leaf-online changes
 * from the client manager drop the current task.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using static System.Diagnostics.Process;
using static System.IO.Directory;
using static System.IO.Path;
using static System.Math;
using static System.TimeSpan;
using static System.Threading.Tasks.Task;
using static Alsaren.vCloud.Common.Client.Managers.AppManager;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public abstract class ServiceTerminalViewModel : ViewModel
    {
        /// <summary>
        /// ConnectMsg equal to this value marks the idle state, neither connecting nor
        /// disconnecting. The IsConnected setter acts only in this state.
        /// </summary>
        protected const string ConnectMessage = "TerminalRemoteConnect";
        /// <summary>
        /// While ConnectMsg holds this value, pressing the connect button again cancels the pending
        /// connect instead of starting another one.
        /// </summary>
        protected const string ConnectingMessage = "ConnectingMessage";
        protected const string DisConnectingMessage = "DisConnectingMessage";
        /// <summary>
        /// Percent is a fraction where 1 means complete. OnPercentChanged multiplies it by 100 for
        /// display, so 0.25 shows as "25%".
        /// </summary>
        protected const double FinishProcess = 1;
        protected readonly IPlatformManager _platformManager;
        protected readonly IRemoteManagementManager _remoteManagementManager;
        protected readonly IUIManager _uiManager;
        /// <summary>
        /// The single current task. Only StateChanged events from a task with the same TaskType are
        /// handled. Code that replaces it unsubscribes the previous task first, so old events stop
        /// arriving.
        /// </summary>
        protected RmTask _task;
        protected readonly string _downloadFolder;
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Set when a task reports the Cancel status.
        /// </summary>
        protected bool _isTaskCancelled;
        protected double _percent;
        protected string _percentMsg;
        protected bool _working;
        protected bool _showProcess;
        protected bool _isConnected;
        protected string _connectMsg;
        protected DetailType _taskDetailType;
        protected string _patchName;
        /// <summary>
        /// True from a Canceling report until the Cancel report. While set, Connect and
        /// PushSelectedPatch return early, and Disconnect only shows a hint.
        /// </summary>
        protected bool _canceling;
        private bool _selected;
        private bool _isOnline;
        private string _serialNumber;
        private string _model;
        private string _appVersion;
        private string _osVersion;
        private string _taskDetailMessage;
        private string _displayName;

        public abstract void Update(TerminalDetail terminal);

        protected abstract void OnPushPatch(object obj);

        protected abstract void OnSelectedPatch(object sender, PatchInfo info);

        protected abstract void OnGetLog(object obj);

        protected abstract void OnTaskDetailTypeChanged();

        /// <summary>
        /// UpdateConnectMessage clears this when the terminal is offline.
        /// </summary>
        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected != value)
                {
                    _selected = value;
                    OnPropertyChanged(() => Selected);
                }
            }
        }

        public string DisplayName
        {
            get => _displayName;
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged(() => DisplayName);
                }
            }
        }

        public string Text => "test";

        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                if (_isOnline != value)
                {
                    _isOnline = value;
                    OnPropertyChanged(() => IsOnline);
                }
            }
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (_serialNumber != value)
                {
                    _serialNumber = value;
                    OnPropertyChanged(() => SerialNumber);
                }
            }
        }

        public string Model
        {
            get => _model;
            set
            {
                if (_model != value)
                {
                    _model = value;
                    OnPropertyChanged(() => Model);
                }
            }
        }

        public string AppVersion
        {
            get => _appVersion;
            set
            {
                if (_appVersion != value)
                {
                    _appVersion = value;
                    OnPropertyChanged(() => AppVersion);
                }
            }
        }

        public string OsVersion
        {
            get => _osVersion;
            set
            {
                if (_osVersion != value)
                {
                    _osVersion = value;
                    OnPropertyChanged(() => OsVersion);
                }
            }
        }

        public TerminalDetail Terminal { get; protected set; }

        public string TaskDetailMessage
        {
            get => _taskDetailMessage;
            set
            {
                if (_taskDetailMessage != value)
                {
                    _taskDetailMessage = value;
                    OnPropertyChanged(() => TaskDetailMessage);
                }
            }
        }

        /// <summary>
        /// Subclasses react through OnTaskDetailTypeChanged after the change notification.
        /// Assigning the same value triggers neither.
        /// </summary>
        public DetailType TaskDetailType
        {
            get => _taskDetailType;
            set
            {
                if (_taskDetailType != value)
                {
                    _taskDetailType = value;
                    OnPropertyChanged(() => TaskDetailType);
                    OnTaskDetailTypeChanged();
                }
            }
        }

        public string ConnectMsg
        {
            get => _connectMsg;
            set
            {
                if (_connectMsg != value)
                {
                    _connectMsg = value;
                    OnPropertyChanged(() => ConnectMsg);
                }
            }
        }

        /// <summary>
        /// The setter never stores the value. It works as a toggle: if the requested value differs
        /// from the real state, it runs ConnectCommand, and it does so only while idle. It then
        /// always raises PropertyChanged so a bound control snaps back to the actual _isConnected,
        /// which only UpdateIsConnectedState writes. For example, switching a bound toggle on while
        /// disconnected runs OnConnect, which starts a ConnectTask.
        /// </summary>
        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (ConnectMsg != ConnectMessage)
                {
                    return;
                }

                if (_isConnected != value)
                {
                    ConnectCommand.Execute(null);
                }

                OnPropertyChanged(() => IsConnected);
            }
        }

        public double Percent
        {
            get => _percent;
            set
            {
                // Uses exact double equality, so any change at all, however small, refreshes
                // PercentMsg and the button visibility.
                if (!_percent.Equals(value))
                {
                    _percent = value;
                    OnPropertyChanged(() => Percent);
                    OnPercentChanged();
                }
            }
        }

        /// <summary>
        /// Raises no PropertyChanged. A change instead adds the terminal to, or removes it from,
        /// the manager's busy list.
        /// </summary>
        public bool Working
        {
            get => _working;
            set
            {
                if (_working != value)
                {
                    _working = value;
                    OnWorkingChanged();
                }
            }
        }

        public string PercentMsg
        {
            get => _percentMsg;
            set
            {
                if (_percentMsg != value)
                {
                    _percentMsg = value;
                    OnPropertyChanged(() => PercentMsg);
                }
            }
        }

        public bool ShowProcess
        {
            get => _showProcess;
            set
            {
                if (_showProcess != value)
                {
                    _showProcess = value;
                    OnPropertyChanged(() => ShowProcess);
                }
            }
        }

        public ButtonCommand PushPatchCommand { get; }

        public ButtonCommand GetLogCommand { get; }

        public ButtonCommand RestartCommand { get; }

        public ButtonCommand OpenFolderCommand { get; }

        public ButtonCommand CancelCommand { get; }

        public ButtonCommand ConnectCommand { get; }

        public ButtonCommand EditRemarkCommand { get; }

        /// <summary>
        /// Commands are built before Update(terminal) runs, so the subclass Update can use them.
        /// Update is abstract and called here, so the derived override runs before the derived
        /// constructor body. Fields that the subclass sets in its own constructor are still unset
        /// at that point.
        /// </summary>
        public ServiceTerminalViewModel(TerminalDetail terminal, string downloadFolder)
        {
            EditRemarkCommand = new ButtonCommand(OnEditRemarkAsync);
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The string argument is the command's initial description. For ConnectCommand this is
            // later switched between "Connect", "CancelConnect" and "Disconnect".
            PushPatchCommand = new ButtonCommand(OnPushPatch, "PushPatch");
            GetLogCommand = new ButtonCommand(OnGetLog, "GetRemoteLog");
            // The open-folder, cancel and restart buttons start hidden. Task state changes reveal
            // them.
            OpenFolderCommand = new ButtonCommand(OnOpenFolder, "ReadLog")
            {
                IsVisible = false
            };
            CancelCommand = new ButtonCommand(OnCancel, "Cancel")
            {
                IsVisible = false
            };
            ConnectCommand = new ButtonCommand(OnConnect, "Connect");
            RestartCommand = new ButtonCommand(OnRestart, "Restart")
            {
                IsVisible = false
            };
            // Starts idle, so the IsConnected toggle can act.
            ConnectMsg = ConnectMessage;
            _downloadFolder = downloadFolder;
            // Unsubscribed in DoDispose, so the manager stops calling into a disposed view model.
            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnect;
            _vCloudClientManager.AfterSales.OnLeafOnlineChanged += OnLeafChanged;
            Update(terminal);
        }

        protected virtual void OnRestart(object obj)
        {
        }

        /// <summary>
        /// Ignored while a task is working or cancelling, which keeps at most one active task per
        /// terminal.
        /// </summary>
        public void PushSelectedPatch(PatchInfo info)
        {
            if (Working || _canceling)
            {
                return;
            }
            OnSelectedPatch(this, info);
        }

        /// <summary>
        /// Async void, so the caller cannot observe failures. Exceptions are logged here instead.
        /// </summary>
        public async void BulkConnect()
        {
            try
            {
                await Connect();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Connect terminal error:{ex}");
            }
        }

        public async void BulkDisconnect()
        {
            try
            {
                await Disconnect();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Disconnect terminal error:{ex}");
            }
        }

        /// <summary>
        /// Waits 1.5 seconds, then asks the current task to reconnect. On success it restores the
        /// connected UI on the main dispatcher. For a non-connect task: a finished GetFileTask
        /// shows the open-folder button, progress is shown unless the task was cancelled, and
        /// cancel is offered only while the task is still running. For example, a task still in
        /// progress gets ShowProcess true and a visible cancel button. Any exception resets
        /// IsConnected through its setter and is logged.
        /// </summary>
        public async void Reconnect()
        {
            try
            {
                if (_task != null)
                {
                    // Task.Run unwraps the delay task, so the wait happens without blocking the
                    // calling thread.
                    await Run(() => Delay(1500));
                    var state = await _task.TaskReconnect();
                    if (state == RmTerminalStatus.Success)
                    {
                        // The status is read before dispatching, so the UI lambda sees the values
                        // from this moment.
                        var isTaskFinished = _task.TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Finished;
                        var isCanceled = _task.TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Cancel;
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            ConnectMsg = ConnectMessage;
                            ConnectCommand.Description = "Disconnect";
                            UpdateIsConnectedState(true);
                            OnTaskDetailTypeChanged();
                            if (!(_task is ConnectTask))
                            {
                                if (_task is GetFileTask && isTaskFinished)
                                {
                                    OpenFolderCommand.IsVisible = true;
                                }
                                ShowProcess = !isCanceled;
                                CancelCommand.IsVisible = !isTaskFinished && !isCanceled;
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                IsConnected = false;
                Logger.WriteLineError($"Terminal reconnect error: {ex}");
            }
        }
        /// <summary>
        /// Detaches from the manager event before base disposal.
        /// </summary>
        protected override void DoDispose()
        {
            if (_remoteManagementManager != null)
            {
                _remoteManagementManager.TerminalDisconnect -= OnTerminalDisconnect;
            }

            base.DoDispose();
        }

        /// <summary>
        /// Acts only when the terminal is offline. It resets the connect button to idle "Connect",
        /// marks the terminal disconnected without going through the IsConnected toggle, and
        /// deselects it.
        /// </summary>
        protected void UpdateConnectMessage()
        {
            if (!IsOnline)
            {
                ConnectMsg = ConnectMessage;
                ConnectCommand.Description = "Connect";
                UpdateIsConnectedState(false);
                Selected = false;
            }
        }

        /// <summary>
        /// When offline, it clears all task UI. Whether online or not, the listed transient detail
        /// types are reset to Null so their message does not outlive the situation. The current
        /// task also stops checking its response time.
        /// </summary>
        protected void UpdateProcessMessage()
        {
            if (!IsOnline)
            {
                CancelCommand.IsVisible = false;
                Working = false;
                TaskDetailMessage = string.Empty;
                ShowProcess = false;
                OpenFolderCommand.IsVisible = false;
            }

            switch (TaskDetailType)
            {
                case DetailType.ConnectFailConnected:
                case DetailType.PushPatchDowloadAsset:
                case DetailType.PushPatchUploadingFile:
                case DetailType.DownloadingLog:
                case DetailType.ReadingFile:
                case DetailType.DownloadFileCancelSuccess:
                case DetailType.HeartbeatTimeoutDisconnect:
                case DetailType.SendFileExceptionDisconnect:
                case DetailType.NotifyThirdPartyDiconnect:
                    TaskDetailType = DetailType.Null;
                    break;
            }

            if (_task != null)
            {
                _task.StopCheckResponseTime();
            }
        }

        /// <summary>
        /// Terminal is assigned first, so the following property reads use the new detail.
        /// SerialNumber falls back to Name when the serial is null or empty; for example, serial ""
        /// with name "T01" gives "T01".
        /// </summary>
        protected void UpdateTerminalInfo(TerminalDetail terminal)
        {
            Terminal = terminal;
            terminal.IsValidForScriptEngineRemoteMaintain();
            IsOnline = Terminal.Status == TerminalStatus.OnLine;
            DisplayName = Terminal.DisplayName;
            Model = Terminal.Model;
            AppVersion = Terminal.AppVersion;
            OsVersion = Terminal.OsVersion;
            SerialNumber = string.IsNullOrEmpty(terminal.SerialNumber) ? Terminal.Name : terminal.SerialNumber;
        }

        /// <summary>
        /// Replaces any previous task, moving the StateChanged subscription to a new ConnectTask.
        /// It sets the button to "CancelConnect" and ConnectMsg to connecting, so the IsConnected
        /// setter is inert meanwhile. The connect outcome arrives later through OnStateChanged, not
        /// from the await.
        /// </summary>
        private async global::System.Threading.Tasks.Task Connect()
        {
            if (Working || _canceling)
            {
                return;
            }

            if (_task != null)
            {
                _task.StateChanged -= OnStateChanged;
            }

            _task = new ConnectTask(Terminal);
            _task.StateChanged += OnStateChanged;
            ConnectCommand.Description = "CancelConnect";
            ConnectMsg = ConnectingMessage;
            await _task.Excute();
        }

        /// <summary>
        /// Refuses with a translated hint, formatted with DisplayName, while cancelling or working.
        /// The DisconnectTask is not subscribed to StateChanged, so its reports are not handled.
        /// Instead, the UI is reset directly once Excute completes.
        /// </summary>
        private async global::System.Threading.Tasks.Task Disconnect()
        {
            if (_canceling)
            {
                var hint = $"{string.Format(TranslateHelper.Translate("CancelTask"), DisplayName)}";
                _uiManager.ShowHintMessage(hint);
                return;
            }

            if (Working)
            {
                var hint = $"{string.Format(TranslateHelper.Translate("TerminalInWork"), DisplayName)}";
                _uiManager.ShowHintMessage(hint);
                return;
            }

            if (_task != null)
            {
                _task.StateChanged -= OnStateChanged;
            }

            _task = new DisconnectTask(Terminal);
            ConnectMsg = DisConnectingMessage;
            await _task.Excute();
            ChangeToDisconnectStatus();
            TaskDetailType = DetailType.Null;
        }

        /// <summary>
        /// The manager raises this for every terminal, so the event is filtered by Id. _task is
        /// copied to a local before the await so the same task is cancelled and unsubscribed even
        /// if the field changes meanwhile. For a SendFileException disconnect the task is not
        /// cancelled, only detached. The UI reset runs on the main dispatcher.
        /// </summary>
        private async void OnTerminalDisconnect(object sender, DisconnectArgs args)
        {
            if (args.TerminalId == Terminal.Id)
            {
                Working = false;
                var task = _task;
                if (task != null)
                {
                    if (args.Type != DisconnectType.SendFileException)
                    {
                        await task.Cancel();
                    }

                    task.StateChanged -= OnStateChanged;
                    _task = null;
                    Working = false;
                }

                _platformManager.MainDispatcher.Invoke(
                    () =>
                    {
                        ChangeToDisconnectStatus();
                        ChangeDisconnectMessage(args.Type);
                    });
            }
        }

        /// <summary>
        /// Maps the disconnect reason to the detail type shown to the user. Any other reason clears
        /// it to Null.
        /// </summary>
        private void ChangeDisconnectMessage(DisconnectType type)
        {
            switch (type)
            {
                case DisconnectType.HeartbeatTimeout:
                    TaskDetailType = DetailType.HeartbeatTimeoutDisconnect;
                    break;
                case DisconnectType.UserThirdPartyConnectNotify:
                    TaskDetailType = DetailType.NotifyThirdPartyDiconnect;
                    break;
                case DisconnectType.SendFileException:
                    TaskDetailType = DetailType.SendFileExceptionDisconnect;
                    break;
                default:
                    TaskDetailType = DetailType.Null;
                    break;
            }
        }

        /// <summary>
        /// Puts every connection-related control back to the idle disconnected state. It also tells
        /// the manager this terminal is no longer connected.
        /// </summary>
        private void ChangeToDisconnectStatus()
        {
            UpdateIsConnectedState(false);
            ShowProcess = false;
            ConnectMsg = ConnectMessage;
            ConnectCommand.Description = "Connect";
            CancelCommand.IsVisible = false;
            ShowProcess = false;
            if (OpenFolderCommand.IsVisible)
            {
                OpenFolderCommand.IsVisible = false;
            }

            _remoteManagementManager.UpdateConnectTerminal(Terminal.Id, false);
        }

        /// <summary>
        /// Writes the backing field directly, which bypasses the IsConnected setter so
        /// ConnectCommand is not executed again.
        /// </summary>
        protected void UpdateIsConnectedState(bool isConnected)
        {
            _isConnected = isConnected;
            OnPropertyChanged(() => IsConnected);
        }

        /// <summary>
        /// The connect button handler. When not connected, it either cancels a pending connect or
        /// starts one. When connected, it disconnects.
        /// </summary>
        private async void OnConnect(object obj)
        {
            try
            {
                if (!IsConnected)
                {
                    await ChangeConnectCommandState();
                    return;
                }

                await Disconnect();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Connect terminal error:{ex}");
            }
        }

        /// <summary>
        /// ConnectMsg equals ConnectingMessage only after Connect has started a ConnectTask, so a
        /// second press while in that state cancels it.
        /// </summary>
        private async global::System.Threading.Tasks.Task ChangeConnectCommandState()
        {
            if (ConnectMsg == ConnectingMessage)
            {
                CancelConnect();
            }
            else
            {
                await Connect();
            }
        }

        /// <summary>
        /// Relies on the _task assigned by Connect. The task itself is not cancelled, only
        /// detached. Any later events it raises fail the _task check in OnStateChanged and are
        /// ignored.
        /// </summary>
        private void CancelConnect()
        {
            _task.StateChanged -= OnStateChanged;
            ConnectCommand.Description = "Connect";
            ConnectMsg = ConnectMessage;
            _task = null;
        }

        /// <summary>
        /// The UI is not changed here. The task's Canceling and Cancel reports drive it through
        /// HandleAbnormalStatus.
        /// </summary>
        private async void OnCancel(object obj)
        {
            if (_task != null)
            {
                await _task.Cancel();
            }
        }

        /// <summary>
        /// Opens the download folder. When both Name and Description are non-empty, it opens the
        /// "Name(Description)" subfolder instead; for example, "T01" and "Lobby" give "T01(Lobby)".
        /// Process.Start runs only if the directory exists.
        /// </summary>
        private void OnOpenFolder(object obj)
        {
            var path = _downloadFolder;
            if (!string.IsNullOrEmpty(Terminal.Name) && !string.IsNullOrEmpty(Terminal.Description))
            {
                path = Combine(_downloadFolder, $"{Terminal.Name}({Terminal.Description})");
            }

            if (Exists(path))
            {
                Start(path);
            }
        }

        /// <summary>
        /// Resets progress for a new task. PercentMsg is set explicitly because when Percent is
        /// already 0 no change fires to rebuild it. If Percent was non-zero, the change runs
        /// OnPercentChanged, which logs an error unless _task has already been assigned.
        /// </summary>
        protected void SetTaskInitState()
        {
            ShowProcess = true;
            Percent = 0;
            PercentMsg = "0%";
            TaskDetailType = DetailType.Null;
        }

        /// <summary>
        /// Reports from a task whose TaskType differs from the current task's, or any report once
        /// _task is null, are stale and ignored. The three handlers each check for different
        /// statuses, so at most one of them acts on a given report.
        /// </summary>
        protected void OnStateChanged(object sender, EventArgs e)
        {
            var task = (RmTask)sender;
            if (_task == null || task.TaskType != _task.TaskType)
            {
                return;
            }

            var state = task.TaskStatus;
            HandleAbnormalStatus(state);
            HandleProgressStatus(state, task);
            HandleFinishStatus(state, task);
        }

        /// <summary>
        /// On Finished, a ConnectTask whose detail is ConnectFailConnected leaves the terminal
        /// disconnected. Otherwise the terminal is marked connected and registered with the
        /// manager. A PushPatchTask always stops Working. A GetFileTask stops Working only once
        /// Percent reaches 1. The detail type is assigned last, so OnTaskDetailTypeChanged sees the
        /// final state.
        /// </summary>
        private void HandleFinishStatus(TaskStatusInfo state, RmTask task)
        {
            if (_task == null)
            {
                return;
            }

            if (state.TaskStatus == Protocol.Infrastructures.TaskStatus.Finished)
            {
                _platformManager.MainDispatcher.Invoke(
                    () =>
                    {
                        if (_task is ConnectTask)
                        {
                            if (state.DetailType == DetailType.ConnectFailConnected)
                            {
                                ConnectMsg = ConnectMessage;
                                ConnectCommand.Description = "Connect";
                            }
                            else
                            {
                                UpdateIsConnectedState(true);
                                ConnectMsg = ConnectMessage;
                                ConnectCommand.Description = "Disconnect";
                                _remoteManagementManager.UpdateConnectTerminal(Terminal.Id, true);
                            }
                        }

                        if (_task is PushPatchTask)
                        {
                            Percent = task.ProgressPercent;
                            Working = false;
                        }

                        if (_task is GetFileTask)
                        {
                            Percent = task.ProgressPercent;
                            if (Percent >= FinishProcess)
                            {
                                Working = false;
                            }
                        }

                        TaskDetailType = state.DetailType;
                    });
            }
        }

        /// <summary>
        /// Percent and the detail type are updated on the UI thread. Working is set here directly,
        /// which registers the terminal as busy with the manager.
        /// </summary>
        private void HandleProgressStatus(TaskStatusInfo state, RmTask task)
        {
            if (state.TaskStatus == Protocol.Infrastructures.TaskStatus.Progressing)
            {
                _platformManager.MainDispatcher.Invoke(
                    () =>
                    {
                        Percent = task.ProgressPercent;
                        TaskDetailType = state.DetailType;
                    });
                Working = true;
            }
        }

        /// <summary>
        /// Canceling sets the flag and hides the cancel button. Cancel clears the flags and hides
        /// progress. Failed stops Working and hides cancel. For a ConnectTask, both Cancel and
        /// Failed also return the connect button to idle.
        /// </summary>
        private void HandleAbnormalStatus(TaskStatusInfo state)
        {
            if (_task == null)
            {
                return;
            }

            if (state.TaskStatus == Protocol.Infrastructures.TaskStatus.Canceling)
            {
                _canceling = true;
                _platformManager.MainDispatcher.Invoke(
                    () =>
                    {
                        CancelCommand.IsVisible = false;
                        TaskDetailType = DetailType.TaskCanceling;
                    });
            }
            else if (state.TaskStatus == Protocol.Infrastructures.TaskStatus.Cancel)
            {
                Working = false;
                _canceling = false;
                _isTaskCancelled = true;
                _platformManager.MainDispatcher.Invoke(
                    () =>
                    {
                        TaskDetailType = DetailType.Null;
                        ShowProcess = false;
                        OpenFolderCommand.IsVisible = false;
                    });

                // This dispatch runs after the one above, so for a ConnectTask the task's own
                // detail type replaces the Null just set.
                if (_task is ConnectTask)
                {
                    _platformManager.MainDispatcher.Invoke(
                        () =>
                        {
                            TaskDetailType = state.DetailType;
                            ConnectMsg = ConnectMessage;
                            ConnectCommand.Description = "Connect";
                        });
                }
            }
            else if (state.TaskStatus == Protocol.Infrastructures.TaskStatus.Failed)
            {
                Working = false;
                _platformManager.MainDispatcher.Invoke(
                    () =>
                    {
                        TaskDetailType = state.DetailType;

                        CancelCommand.IsVisible = false;
                    });

                if (_task is ConnectTask)
                {
                    _platformManager.MainDispatcher.Invoke(
                        () =>
                        {
                            // Goes through the setter, which changes nothing unless ConnectMsg
                            // already equals ConnectMessage.
                            IsConnected = false;

                            // Falls back to the generic ConnectFail detail when the detail type
                            // just set left TaskDetailMessage empty.
                            if (string.IsNullOrEmpty(TaskDetailMessage))
                            {
                                TaskDetailType = DetailType.ConnectFail;
                            }

                            ConnectMsg = ConnectMessage;
                            ConnectCommand.Description = "Connect";
                        });
                }
            }
        }

        /// <summary>
        /// Keeps the manager's set of busy terminals in step with Working.
        /// </summary>
        private void OnWorkingChanged()
        {
            if (_working)
            {
                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
            }
            else
            {
                _remoteManagementManager.DeleteWorkTerminal(Terminal);
            }
        }

        /// <summary>
        /// When the flag is false, the current task is dropped without being cancelled. Any later
        /// reports it sends are ignored by OnStateChanged.
        /// </summary>
        private void OnLeafChanged(object sender, bool e)
        {
            if (!e)
            {
                if (_task != null)
                {
                    _task.StateChanged -= OnStateChanged;
                }

                _task = null;
            }
        }

        /// <summary>
        /// The open-folder button is hidden on every change. At 1 or above it is shown only for a
        /// GetFileTask, and cancel is hidden. The text is rounded to one decimal; for example,
        /// 0.4567 becomes 45.67, displayed as "45.7%".
        /// </summary>
        private void OnPercentChanged()
        {
            if (_task == null)
            {
                Logger.WriteLineError("task is null,but process is running");
                return;
            }

            OpenFolderCommand.IsVisible = false;
            if (Percent >= FinishProcess)
            {
                if (_task is GetFileTask)
                {
                    OpenFolderCommand.IsVisible = true;
                }

                CancelCommand.IsVisible = false;
            }

            PercentMsg = $"{Round(100 * Percent, 1)}%";
        }

        /// <summary>
        /// Opens the remark editor page, passing this view model so the page can edit this
        /// terminal.
        /// </summary>
        private async void OnEditRemarkAsync(object obj)
        {
            var viewModel = new EditRemarkPageViewModel(this);
            var pageManager = AppManager.Instance.GetManager<IUIManager>();
            await pageManager.ShowPageAsync<IEditRemarkPageViewModel>(viewModel);
        }
    }
}
