/*
 * Holds the state and commands for one terminal row in a remote after-sales service list. The row
 * shows the terminal's details, its connection state and the progress of a remote task as bindable
 * properties and buttons. It runs one RmTask at a time in _task: connect, disconnect, or a
 * subclass's push-patch or get-file task. Task status changes come back through OnStateChanged and
 * are applied to the UI on the main dispatcher. The row also listens to the remote manager's
 * TerminalDisconnect event to reset itself, and it reports its Working flag to that manager.
 * Subclasses supply Update, the patch and log actions, and the reaction to detail-type changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// Base row type; concrete rows implement Update, OnPushPatch, OnSelectedPatch, OnGetLog and
    /// OnTaskDetailTypeChanged, and share the task, connection and progress handling defined here.
    /// </summary>
    public abstract class ServiceTerminalViewModel : IUS.Common.Client.ViewModels.ViewModel
    {
        protected readonly IPlatformManager _platformManager;
        protected readonly IRemoteManagementManager _remoteManagementManager;
        protected readonly IUIManager _uiManager;
        /// <summary>
        /// ConnectMsg holds one of these three keys. ConnectMessage means idle, whether connected
        /// or not. ConnectingMessage means a ConnectTask is pending, and pressing Connect then
        /// cancels it. DisConnectingMessage is set while a DisconnectTask runs.
        /// </summary>
        protected const string ConnectMessage = "TerminalRemoteConnect";
        protected const string ConnectingMessage = "ConnectingMessage";
        protected const string DisConnectingMessage = "DisConnectingMessage";

        /// <summary>
        /// Progress is a fraction from 0 to 1, and a value of 1.0 or more counts as complete; 0.5
        /// is shown as "50%".
        /// </summary>
        protected const double FinishProcess = 1.0;
        /// <summary>
        /// The one task this row currently drives. Connect and Disconnect replace it, and
        /// CancelConnect and OnTerminalDisconnect clear it. OnStateChanged compares incoming events
        /// against its TaskType.
        /// </summary>
        protected RmTask _task;
        protected readonly string _downloadFolder;
        
        /// <summary>
        /// Set to true when a task reports Canceled.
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
        /// True from a Canceling status until the matching Canceled status. While it is set,
        /// Connect, Disconnect and PushSelectedPatch are blocked.
        /// </summary>
        protected bool _canceling;

        #region fields

        private bool _selected;
        private bool _isOnline;
        private string _displayName;
        private string _serialNumber;
        private string _model;
        private string _appVersion;
        private string _osVersion;
        private string _taskDetailMessage;


        #endregion

        #region properties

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
        /// The setter never stores value. When the row is idle (ConnectMsg is ConnectMessage) and
        /// value differs from the current state, it runs ConnectCommand, which toggles the
        /// connection. While connecting or disconnecting, assignments are ignored. The real state
        /// is written by UpdateIsConnectedState.
        /// </summary>
        public bool IsConnected
        {
            get => _isConnected;
            set
            {
                if (ConnectMsg == ConnectMessage)
                {
                    if (_isConnected != value)
                    {
                        ConnectCommand.Execute(null);
                        OnPropertyChanged(() => IsConnected);
                    }
                }
            }
        }

        /// <summary>
        /// Assigning a new value also runs OnPercentChanged, which refreshes PercentMsg and the
        /// visibility of the Cancel and OpenFolder buttons.
        /// </summary>
        public double Percent
        {
            get => _percent;
            set
            {
                if (!_percent.Equals(value))
                {
                    _percent = value;
                    OnPropertyChanged(() => Percent);
                    OnPercentChanged();
                }
            }
        }

        /// <summary>
        /// Raises no PropertyChanged notification. OnWorkingChanged instead adds the terminal to,
        /// or removes it from, the remote manager's list of working terminals.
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

        public ButtonCommand OpenFolderCommand { get; }

        public ButtonCommand CancelCommand { get; }

        public ButtonCommand ConnectCommand { get; }

        public ButtonCommand EditRemarkCommand { get; }
        #endregion

        #region Constructors

        /// <summary>
        /// Managers come from the AppManager singleton. OpenFolder and Cancel start hidden. The
        /// TerminalDisconnect subscription is removed in DoDispose. Update is abstract and is
        /// called last here, so a subclass override runs before that subclass's own constructor
        /// body has executed.
        /// </summary>
        public ServiceTerminalViewModel(TerminalDetail terminal, string downloadFolder)
        {
            EditRemarkCommand = new ButtonCommand(OnEditRemarkAsync, "", null);
            _remoteManagementManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();

            PushPatchCommand = new ButtonCommand(OnPushPatch, "PushPatch");

            GetLogCommand = new ButtonCommand(OnGetLog, "GetRemoteLog");

            OpenFolderCommand = new ButtonCommand(OnOpenFolder, "ReadLog")
            {
                IsVisible = false
            };

            CancelCommand = new ButtonCommand(OnCancel, "Cancel")
            {
                IsVisible = false
            };

            ConnectCommand = new ButtonCommand(OnConnect, "Connect");
            // A new row starts idle and disconnected, with the button reading "Connect".
            ConnectMsg = ConnectMessage;

            _downloadFolder = downloadFolder;

            _remoteManagementManager.TerminalDisconnect += OnTerminalDisconnect;
            Update(terminal);
        }

        #endregion


        #region Others methods

        /// <summary>
        /// Ignored while a task is working or a cancel is pending, so a second task cannot start on
        /// top of the first.
        /// </summary>
        public void PushSelectedPatch(PatchInfo info)
        {
            if (Working || _canceling)
                return;
            OnSelectedPatch(this, info);
        }

        public abstract void Update(TerminalDetail terminal);

        protected abstract void OnPushPatch(object obj);

        protected abstract void OnSelectedPatch(object sender, PatchInfo info);

        protected abstract void OnGetLog(object obj);

        /// <summary>
        /// Because this is async void, callers cannot await it. Failures are logged here instead of
        /// escaping.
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
        /// Restores the UI for the existing _task after the link to the terminal comes back. It
        /// waits 1.5 seconds, then calls TaskReconnect. Only on Success does it read the task
        /// status and rebuild the buttons on the dispatcher.
        /// </summary>
        public async void Reconnect()
        {
            try
            {
                if (_task != null)
                {
                    // Task.Run unwraps the delay task it is given, so this await lasts the full
                    // 1500 ms.
                    await Task.Run(() => Task.Delay(1500));
                    var result = await _task.TaskReconnect();
                    if (result == RmTerminalStatus.Success)
                    {
                        bool isTaskFinished = _task.TaskStatus.TaskStatus == TaskStatus.Finished;
                        bool isCanceled = _task.TaskStatus.TaskStatus == TaskStatus.Canceled;
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            ConnectMsg = ConnectMessage;
                            ConnectCommand.Description = "Disconnect";
                            UpdateIsConnectedState(true);

                            OnTaskDetailTypeChanged();

                            // For non-connect tasks, OpenFolder appears only for a finished
                            // GetFileTask. Progress stays shown unless the task was canceled, and
                            // Cancel is shown only while the task is still running. For example, a
                            // Finished GetFileTask shows progress and the OpenFolder button, with
                            // Cancel hidden.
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
                // This goes through the IsConnected setter. If the row is idle and currently
                // connected, it runs ConnectCommand, which starts a disconnect.
                IsConnected = false;
                Logger.WriteLineError($"Terminal reconnect error: {ex}");
            }
        }

        protected abstract void OnTaskDetailTypeChanged();

        /// <summary>
        /// Detaches from the manager's event so later disconnect notifications no longer reach this
        /// row.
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
        /// Acts only when the terminal is offline: it resets the button to "Connect", marks the row
        /// disconnected and deselects it. When the terminal is online, nothing changes.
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
        /// When offline, the whole progress panel is cleared. Whether online or not, any denial,
        /// timeout, busy, version or disconnect detail is reset to Free so stale errors are not
        /// kept. Finally, the current task's response-time check is stopped.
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
                case DetailType.ConnectedDeny:
                case DetailType.PushPatchDeny:
                case DetailType.GetLogDeny:
                case DetailType.TimeOut:
                case DetailType.TerminalBusy:
                case DetailType.VersionError:
                case DetailType.ForceDisconnect:
                case DetailType.AbnormalDisconnect:
                case DetailType.AutoDisconnect:
                    {
                        TaskDetailType = DetailType.Free;
                    }
                    break;
            }

            if (_task != null)
            {
                _task.StopCheckResponseTime();
            }
        }

        /// <summary>
        /// Copies display fields from terminal, which must be non-null. SerialNumber falls back to
        /// Terminal.Name when the serial number is null or empty.
        /// </summary>
        protected void UpdateTerminalInfo(TerminalDetail terminal)
        {
            Terminal = terminal;

            var isValid = terminal.IsValidForScriptEngineRemoteMaintain();

            IsOnline = Terminal.Status == TerminalStatus.OnLine;
            DisplayName = Terminal.DisplayName;

            Model = Terminal.Model;
            AppVersion = Terminal.AppVersion;
            OsVersion = Terminal.OsVersion;
            SerialNumber = (string.IsNullOrEmpty(terminal.SerialNumber)) ? Terminal.Name : terminal.SerialNumber;
        }

        /// <summary>
        /// Does nothing while working or canceling. The handler is detached from the previous task
        /// first, so its late events cannot touch this row. ConnectingMessage is set before Excute
        /// runs, so the button already acts as "cancel connect" while the task is pending.
        /// </summary>
        private async Task Connect()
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
        /// Shows a hint and stops if a cancel is pending or a task is working. The DisconnectTask
        /// is never subscribed to StateChanged, so the disconnected state is applied directly once
        /// Excute completes.
        /// </summary>
        private async Task Disconnect()
        {
            if (_canceling)
            {
                var hintMessage = string.Format(TranslateHelper.Translate("CancelTask"), DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }
            if (Working)
            {
                var hintMessage = string.Format(TranslateHelper.Translate("TerminalInWork"), DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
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

            TaskDetailType = DetailType.Free;
        }

        /// <summary>
        /// The manager raises this event for every terminal, so only events whose TerminalId
        /// matches this row are handled. For every type except Abnormal, the running task is
        /// cancelled first. The task is then detached and dropped, and the UI reset is marshalled
        /// to the dispatcher, where the detail type records why the terminal disconnected.
        /// </summary>
        private async void OnTerminalDisconnect(object sender, DisconnectArgs args)
        {
            if (args.TerminalId == Terminal.Id)
            {

                Working = false;
                if (_task != null)
                {
                    if (args.Type != DisconnectType.Abnormal)
                    {
                        await _task.Cancel();
                    }

                    _task.StateChanged -= OnStateChanged;
                    _task = null;
                    Working = false;
                }


                _platformManager.MainDispatcher.Invoke(() =>
                {
                    ChangeToDisconnectStatus();
                    ChangeDisconnectMessage(args.Type);

                });
            }
        }

        /// <summary>
        /// Force, Auto and Abnormal map to their own detail types. Any other type clears the detail
        /// to Free.
        /// </summary>
        private void ChangeDisconnectMessage(DisconnectType type)
        {
            switch (type)
            {
                case DisconnectType.Force:
                    TaskDetailType = DetailType.ForceDisconnect;
                    break;
                case DisconnectType.Auto:
                    TaskDetailType = DetailType.AutoDisconnect;
                    break;
                case DisconnectType.Abnormal:
                    TaskDetailType = DetailType.AbnormalDisconnect;
                    break;
                default:
                    TaskDetailType = DetailType.Free;
                    break;
            }
        }

        /// <summary>
        /// Shared by Disconnect and OnTerminalDisconnect. It returns the button and progress panel
        /// to the idle disconnected state and tells the manager this terminal is no longer
        /// connected.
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
        /// Writes the backing field directly, which bypasses the IsConnected setter and its command
        /// execution, while still raising the change notification.
        /// </summary>
        protected void UpdateIsConnectedState(bool isConnected)
        {
            _isConnected = isConnected;
            OnPropertyChanged(() => IsConnected);
        }

        /// <summary>
        /// Toggle handler. When not connected, it either starts a connect or cancels a pending one.
        /// When connected, it disconnects. Errors are logged because async void cannot surface
        /// them.
        /// </summary>
        private async void OnConnect(object obj)
        {
            try
            {
                if (!IsConnected)
                {
                    await ChangeConnectCommandState();
                }
                else
                {
                    await Disconnect();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Connect terminal error:{ex}");
            }
        }

        /// <summary>
        /// While a connect is pending (ConnectingMessage), a second press cancels it locally
        /// instead of starting another.
        /// </summary>
        private async Task ChangeConnectCommandState()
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
        /// Does not call Cancel on the task. It only detaches the handler and drops _task, so any
        /// later status from that ConnectTask is ignored, and the button reverts to "Connect".
        /// </summary>
        private void CancelConnect()
        {
            _task.StateChanged -= OnStateChanged;
            ConnectCommand.Description = "Connect";
            ConnectMsg = ConnectMessage;
            _task = null;
        }

        /// <summary>
        /// Asks the current task to cancel. The Canceling and Canceled statuses that follow are
        /// handled in HandleAbnormalStatus.
        /// </summary>
        private async void OnCancel(object obj)
        {
            if (_task != null)
            {
                await _task.Cancel();
            }
        }

        /// <summary>
        /// The folder is downloadFolder combined with "Name(Description)" when both are non-empty,
        /// otherwise downloadFolder alone. For example, Name "T01" and Description "Lobby" give
        /// downloadFolder\T01(Lobby). Nothing happens if the folder does not exist.
        /// </summary>
        private void OnOpenFolder(object obj)
        {

            string folderPath = _downloadFolder;
            if (!string.IsNullOrEmpty(Terminal.Name) && !string.IsNullOrEmpty(Terminal.Description))
                folderPath = Path.Combine(_downloadFolder, Terminal.Name + "(" + Terminal.Description + ")");

            if (Directory.Exists(folderPath))
            {
                Process.Start(folderPath);
            }
        }

        /// <summary>
        /// Called by subclasses before starting a task: shows the progress panel at 0% and clears
        /// the detail type.
        /// </summary>
        protected void SetTaskInitState()
        {
            ShowProcess = true;
            Percent = 0;
            PercentMsg = $"0%";
            TaskDetailType = DetailType.Free;
        }

        /// <summary>
        /// Events whose task type differs from the current _task's type are dropped. The three
        /// handlers each act only on their own statuses, in the order abnormal, progress, finish;
        /// any UI change they make goes through the main dispatcher.
        /// </summary>
        protected void OnStateChanged(object sender, EventArgs e)
        {
            RmTask task = (RmTask)sender;
            if (task.TaskType != _task.TaskType)
            {
                return;
            }

            var state = task.TaskStatus;
            HandleAbnormalStatus(state);
            HandleProgressStatus(state, task);
            HandleFinishStatus(state, task);
        }

        /// <summary>
        /// For a ConnectTask, ConnectedDeny leaves the row disconnected. Any other detail marks it
        /// connected and registers it with the manager. A PushPatchTask stops working at once. A
        /// GetFileTask stops only once Percent reaches 1.0. The detail type is applied last.
        /// </summary>
        private void HandleFinishStatus(TaskStatusInfo state, RmTask task)
        {
            if (state.TaskStatus == TaskStatus.Finished)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    if (_task is ConnectTask)
                    {
                        if (state.DetailType == DetailType.ConnectedDeny)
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
        /// Percent and the detail type are marshalled to the UI thread. Working is set on the
        /// calling thread, which registers the terminal as working with the manager.
        /// </summary>
        private void HandleProgressStatus(TaskStatusInfo state, RmTask task)
        {
            if (state.TaskStatus == TaskStatus.Progressing)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Percent = task.ProgressPercent;
                    TaskDetailType = state.DetailType;
                });
                Working = true;
            }
        }

        /// <summary>
        /// Canceling hides Cancel and shows the canceling detail. Canceled clears the flags and
        /// hides the progress panel. Failed shows the task's detail and hides Cancel. Both Canceled
        /// and Failed additionally reset the connect button when the current task is a ConnectTask.
        /// </summary>
        private void HandleAbnormalStatus(TaskStatusInfo state)
        {
            if (state.TaskStatus == TaskStatus.Canceling)
            {
                _canceling = true;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    CancelCommand.IsVisible = false;
                    TaskDetailType = DetailType.Canceling;
                });
            }
            else if (state.TaskStatus == TaskStatus.Canceled)
            {
                Working = false;
                _canceling = false;

                _isTaskCancelled = true;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    TaskDetailType = DetailType.Free;
                    ShowProcess = false;
                    OpenFolderCommand.IsVisible = false;
                });

                // For a canceled connect, the task's own detail type replaces the Free set just
                // above, and the button returns to "Connect".
                if (_task is ConnectTask)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        TaskDetailType = state.DetailType;
                        ConnectMsg = ConnectMessage;
                        ConnectCommand.Description = "Connect";
                    });
                }
            }
            else if (state.TaskStatus == TaskStatus.Failed)
            {
                Working = false;
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    TaskDetailType = state.DetailType;
                    CancelCommand.IsVisible = false;
                });

                // For a failed connect, ConnectedError is shown only when no detail message is
                // already displayed.
                if (_task is ConnectTask)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        IsConnected = false;

                        if (string.IsNullOrEmpty(TaskDetailMessage))
                        {
                            TaskDetailType = DetailType.ConnectedError;
                        }

                        ConnectMsg = ConnectMessage;
                        ConnectCommand.Description = "Connect";
                    });
                }
            }
        }

        /// <summary>
        /// Keeps the manager's set of working terminals in step with the Working flag.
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
        /// OpenFolder is hidden on every change and reappears only when a GetFileTask reaches 1.0.
        /// Cancel is hidden once progress is complete. The label rounds to one decimal place, so
        /// 0.12345 becomes "12.3%".
        /// </summary>
        private void OnPercentChanged()
        {
            OpenFolderCommand.IsVisible = false;
            if (Percent >= FinishProcess)
            {
                if (_task is GetFileTask)
                {
                    OpenFolderCommand.IsVisible = true;
                }
                CancelCommand.IsVisible = false;
            }
            PercentMsg = $"{Math.Round(100 * Percent, 1)}%";
        }

        /// <summary>
        /// Opens the remark editor page for this row, with the view model built around this
        /// instance.
        /// </summary>
        private async void OnEditRemarkAsync(object obj)
        {
            var viewModel = new EditRemarkPageViewModel(this);
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
            await uiManager.ShowPageAsync<IEditRemarkPageViewModel>(viewModel, false, true, null);
        }
        #endregion
    }
}
