/*
 * Drives the per-terminal actions for an ultrasonic machine: remote control, monitor colour,
 * system and printer settings, patch push and log download. Each action first checks the shared
 * _canceling and Working flags and shows a translated hint instead of going on when either is set.
 * Patch and log actions go through a picker page whose event starts a PushPatchTask or
 * GetFileTask, held in _task, whose StateChanged events go to OnStateChanged.
 * OnTaskDetailTypeChanged maps the current TaskDetailType to TaskDetailMessage text. The system
 * and printer setting commands are built in Update, and their visibility follows the terminal
 * passed to each Update.
 */
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class UltrasonicMachineViewModel : ServiceTerminalViewModel
    {
        /// <summary>
        /// 获取远程控制命令
        /// </summary>
        public ButtonCommand RemoteControlCommand
        {
            get; private set;
        }

        /// <summary>
        /// 获取系统设置命令
        /// </summary>
        public ButtonCommand SystemSettingCommand
        {
            get; private set;
        }

        /// <summary>
        /// 获取打印机设置命令
        /// </summary>
        public ButtonCommand PrinterSettingCommand
        {
            get; private set;
        }

        /// <summary>
        /// 获取更改显示器颜色命令
        /// </summary>
        public ButtonCommand MonitorColorCommand
        {
            get;
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UltrasonicMachineViewModel" /> class.
        /// </summary>
        /// <param name="terminal">超声机终端</param>
        /// <param name="downloadFolder">下载文件夹路劲</param>
        public UltrasonicMachineViewModel(TerminalDetail terminal, string downloadFolder)
             : base(terminal, downloadFolder)
        {
            // These two commands exist from construction; SystemSettingCommand and
            // PrinterSettingCommand are only built on the first Update.
            RemoteControlCommand = new ButtonCommand(OnRemoteControl, "RemoteControl", null);
            MonitorColorCommand = new ButtonCommand(SetMonitorColor, "SetMonitorRGB");
        }

        private async void SetMonitorColor(object obj)
        {
            // The page view model receives this terminal view model itself, not just the terminal.
            var monitorRGBSettingPageViewModel = new MonitorRGBSettingPageViewModel(this);

            await _uiManager.ShowPageAsync<IMonitorRGBSettingPageViewModel>(monitorRGBSettingPageViewModel);
        }

        /// <summary>
        /// 远程协助服务器的方法
        /// </summary>
        /// <param name="obj">参数</param>
        private async void OnRemoteControl(object obj)
        {
            // These are the same two guards as CheckTaskHold, written inline: an ongoing cancel or
            // a running task blocks opening the remote page.
            if (_canceling)
            {
                var message = string.Format(TranslateHelper.Translate("CancelTask"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // 当前终端有任务再执行，提示操作无效(Working has been in outer methord)
            if (Working)
            {
                var message = string.Format(TranslateHelper.Translate("TerminalInWork"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // A remote control session already tracked for this same terminal Id stops a second
            // page from being opened.
            if (_remoteManagementManager.RemoteControlTerminalId == Terminal.Id)
            {
                _uiManager.ShowHintMessage("AlreadyOpenRomotePage");
                return;
            }

            // UpdateConnectInfo is passed to the page as a callback; when the page invokes it,
            // this terminal is marked connected and its task detail text is cleared.
            var remoteServiceWindowViewModel = new RemoteServiceLiveViewModel(Terminal, UpdateConnectInfo);
            await _uiManager.ShowPageAsync<IRemoteServiceLiveViewModel>(remoteServiceWindowViewModel);
        }

        private void UpdateConnectInfo()
        {
            UpdateIsConnectedState(true);
            ConnectMsg = ConnectMessage;
            TaskDetailMessage = string.Empty;
        }

        /// <summary>
        /// 打开远程系统设置的方法
        /// </summary>
        /// <param name="obj">参数</param>
        private async void OpenSystemSettingWindow(object obj)
        {
            // CheckTaskHold shows its own hint, so returning here is all that is needed while a
            // cancel or task is in progress.
            if (CheckTaskHold())
            {
                return;
            }

            var systemSettingViewModel = new AfterSaleSystemSettingPageViewModel(Terminal);
            await _uiManager.ShowPageAsync<IAfterSaleSystemSettingPageViewModel>(systemSettingViewModel);
        }

        /// <summary>
        /// 打印机设置
        /// </summary>
        /// <param name="obj">obj</param>
        private async void OpenPrinterSettingWindow(object obj)
        {
            if (CheckTaskHold())
            {
                return;
            }

            var printerSettingViewModel = new PrinterSettingPageViewModel(this);
            await _uiManager.ShowPageAsync<IPrinterSettingPageViewModel>(printerSettingViewModel);
        }

        /// <summary>
        /// 上传补丁
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="info">info</param>
        protected override async void OnSelectedPatch(object sender, PatchInfo info)
        {
            // Any result other than HasPatched asks the user to confirm; any answer but Yes
            // abandons the push before any task state is touched.
            var hasPatched = await _remoteManagementManager.CheckPatchAsync(Terminal.Id, info.FileToken);
            if (hasPatched != CheckPatchResult.HasPatched)
            {
                var result = _uiManager.ShowMessageBox("Warning", "NeedWaitPatchSync", MessageBoxButtonEnum.YesNo);
                Logger.WriteLineInfo(string.Format("Check patch result:{0}", hasPatched));
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            // The task state is reset before Working is raised, and the old task's handler is
            // detached so that a replaced task can no longer drive this view model's state.
            SetTaskInitState();
            try
            {
                Working = true;
                CancelCommand.IsVisible = true;

                if (_task != null)
                {
                    _task.StateChanged -= OnStateChanged;
                }

                // _patchName is kept for OnTaskDetailTypeChanged, which appends it to the
                // StartPatch, SendPatch and MergePatch messages.
                _patchName = info.PatchName;
                _task = new PushPatchTask(Terminal, info);
                _task.StateChanged += OnStateChanged;
                TaskDetailType = DetailType.PreparePatch;
                // The terminal is registered with the manager as working before the task is
                // awaited.
                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
                await _task.Excute();
            }
            catch (global::System.Exception e)
            {
                // Because the method is async void, the exception is caught here rather than
                // escaping to a caller; clearing Working lets new actions start again.
                Working = false;
                Logger.WriteLineError(string.Format("Push patch error:{0}", e));
            }
        }

        /// <summary>
        /// 选择上传补丁文件
        /// </summary>
        /// <param name="obj">obj</param>
        protected override async void OnPushPatch(object obj)
        {
            // The cancelled flag is cleared on entry, before the guards, so even a blocked attempt
            // resets it.
            _isTaskCancelled = false;
            if (_canceling)
            {
                var message = string.Format(TranslateHelper.Translate("CancelTask"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // 当前终端有任务再执行，提示操作无效(Working has been in outer methord)
            if (Working)
            {
                var message = string.Format(TranslateHelper.Translate("TerminalInWork"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // 弹出补丁选择框
            var viewModel = new SelectPatchPageViewModel(new global::System.Collections.Generic.List<TerminalDetail> { Terminal });
            // The push itself starts in OnSelectedPatch, when the picker raises SelectedPatch.
            viewModel.SelectedPatch += OnSelectedPatch;
            await _uiManager.ShowPageAsync<ISelectPatchPageViewModel>(viewModel);
        }

        /// <summary>
        /// 获取日志
        /// </summary>
        /// <param name="obj">获取日子的参数</param>
        protected override async void OnGetLog(object obj)
        {
            //当前正在取消的任务
            _isTaskCancelled = false;
            if (_canceling)
            {
                var message = string.Format(TranslateHelper.Translate("CancelTask"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // 当前终端有任务再执行，提示操作无效(Working has been in outer methord)
            if (Working)
            {
                var message = string.Format(TranslateHelper.Translate("TerminalInWork"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // 打开日期选择器
            var dateRangeViewModel = new SelectDateRangePageViewModel(false);
            // The download starts in OnDateRangeSelected, when the picker raises DateRangeSelected
            // with From and To.
            dateRangeViewModel.DateRangeSelected += OnDateRangeSelected;
            await _uiManager.ShowPageAsync<ISelectDateRangePageViewModel>(dateRangeViewModel);
        }

        /// <summary>
        /// As in OnSelectedPatch, an exception from Excute is logged and Working is reset.
        /// </summary>
        private async void OnDateRangeSelected(object sender, SelectDateArgs e)
        {
            SetTaskInitState();
            try
            {
                if (_task != null)
                {
                    _task.StateChanged -= OnStateChanged;
                }

                Working = true;
                CancelCommand.IsVisible = true;
                // GetFileTask gets the chosen From and To dates and the download folder given to
                // this view model's constructor.
                _task = new GetFileTask(Terminal, e.From, e.To, _downloadFolder);
                _task.StateChanged += OnStateChanged;
                TaskDetailType = DetailType.RequestLog;
                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
                await _task.Excute();
            }
            catch (global::System.Exception ex)
            {
                Working = false;
                Logger.WriteLineError(string.Format("Get log error:{0}", ex));
            }
        }

        protected override void OnTaskDetailTypeChanged()
        {
            // With _patchName "P1", SendPatch yields the translation of "SendPatch" followed by "
            // P1". Started, both ping results and Finished clear the text, and any other type
            // shows its own translated name.
            switch (TaskDetailType)
            {
                case DetailType.Started:
                case DetailType.PingFalure:
                case DetailType.PingSucceed:
                case DetailType.Finished:
                    TaskDetailMessage = string.Empty;
                    break;
                case DetailType.StartPatch:
                case DetailType.SendPatch:
                case DetailType.MergePatch:
                    TaskDetailMessage = TranslateHelper.Translate(TaskDetailType.ToString()) + " " + _patchName;
                    break;
                default:
                    TaskDetailMessage = TranslateHelper.Translate(TaskDetailType.ToString());
                    break;
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// 刷新终端信息
        /// </summary>
        /// <param name="terminal">所选终端</param>
        public override void Update(TerminalDetail terminal)
        {
            // If either command is missing, both are rebuilt; they start hidden so nothing shows
            // before the visibility below is applied.
            if (SystemSettingCommand == null || PrinterSettingCommand == null)
            {
                SystemSettingCommand = new ButtonCommand(OpenSystemSettingWindow, "SystemSetting", null)
                {
                    IsVisible = false
                };
                PrinterSettingCommand = new ButtonCommand(OpenPrinterSettingWindow, "PrinterSetting", null)
                {
                    IsVisible = false
                };
            }

            // Both setting commands share one visibility flag, recomputed from the terminal on
            // every Update.
            var isVisible = terminal.IsValidForScriptEngineRemoteMaintain();
            SystemSettingCommand.IsVisible = isVisible;
            PrinterSettingCommand.IsVisible = isVisible;

            // Terminal data is refreshed first, and then the connect and process messages are
            // rebuilt.
            UpdateTerminalInfo(terminal);
            UpdateConnectMessage();
            UpdateProcessMessage();
        }
        #endregion

        //是否有任务正在进行，true为有正在进行的任务，false为没有
        private bool CheckTaskHold()
        {
            // The cancel check comes first, so when both flags are set the CancelTask hint is the
            // one shown.
            if (_canceling)
            {
                var message = string.Format(TranslateHelper.Translate("CancelTask"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return true;
            }

            // 当前终端有任务再执行，提示操作无效(Working has been in outer methord)
            if (Working)
            {
                var message = string.Format(TranslateHelper.Translate("TerminalInWork"), DisplayName);
                _uiManager.ShowHintMessage(message);
                return true;
            }

            // False means neither a cancel nor a task is under way, and the caller may go on.
            return false;
        }
    }
}
