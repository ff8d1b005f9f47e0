/*
 * Adds terminal actions on top of ServiceTerminalViewModel: remote control, monitor colour, system
 * and printer settings, pushing a patch and fetching logs. Remote control, patch push and log
 * fetch first refuse with a hint while a cancel is pending or the terminal is Working, then open a
 * page. For a patch or a log range, the page's event handler replaces the current task, rewires
 * its StateChanged to OnStateChanged, registers the terminal as working and awaits the task.
 * OnTaskDetailTypeChanged turns the detail type into the text shown to the user. Update refreshes
 * the terminal data and which settings commands are visible.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    public class UltrasonicMachineViewModel : ServiceTerminalViewModel
    {
        public ButtonCommand RemoteControlCommand { get; private set; }

        public ButtonCommand SystemSettingCommand { get; private set; }

        public ButtonCommand PrinterSettingCommand { get; private set; }

        public ButtonCommand MonitorColorCommand { get; }

        /// <summary>
        /// Only the remote-control and monitor colour commands are built here. SystemSettingCommand
        /// and PrinterSettingCommand stay null until the first Update call creates them.
        /// </summary>
        public UltrasonicMachineViewModel(TerminalDetail terminal, string downloadFolder) : base(terminal, downloadFolder)
        {
            this.RemoteControlCommand = new ButtonCommand(this.OnRemoteControl, "RemoteControl");
            MonitorColorCommand = new ButtonCommand(SetMonitorColor, "SetMonitorRGB");
        }

        private async void SetMonitorColor(object obj)
        {
            var pageViewModel = new MonitorRGBSettingPageViewModel(this);
            await _uiManager.ShowPageAsync<IMonitorRGBSettingPageViewModel>(pageViewModel);
        }

        /// <summary>
        /// Three checks run in order before the remote page opens: a pending cancel, a running
        /// task, and a remote session already open for this terminal, judged by the manager's
        /// RemoteControlTerminalId. UpdateConnectInfo is passed to the remote page as a callback.
        /// </summary>
        private async void OnRemoteControl(object obj)
        {
            if (_canceling)
            {
                string hintMessage = String.Format(TranslateHelper.Translate("CancelTask"), this.DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }
            if (Working)
            {
                String hintMessage = string.Format(TranslateHelper.Translate("TerminalInWork"), this.DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }

            if (this._remoteManagementManager.RemoteControlTerminalId == this.Terminal.Id)
            {
                _uiManager.ShowHintMessage("AlreadyOpenRomotePage");
                return;
            }

            var remoteViewModel = new RemoteServiceLiveViewModel(this.Terminal, UpdateConnectInfo);
            await _uiManager.ShowPageAsync<IRemoteServiceLiveViewModel>(remoteViewModel);
        }

        /// <summary>
        /// Marks the terminal as connected, uses ConnectMessage as the connection text and clears
        /// the task detail text.
        /// </summary>
        private void UpdateConnectInfo()
        {
            UpdateIsConnectedState(true);
            ConnectMsg = ConnectMessage;
            TaskDetailMessage = string.Empty;
        }

        private async void OpenSystemSettingWindow(object obj)
        {
            var pageViewModel = new AfterSaleSystemSettingPageViewModel(this.Terminal);
            await _uiManager.ShowPageAsync<IAfterSaleSystemSettingPageViewModel>(pageViewModel);
        }

        private async void OpenPrinterSettingWindow(object obj)
        {
            var pageViewModel = new PrinterSettingPageViewModel(this);
            await _uiManager.ShowPageAsync<IPrinterSettingPageViewModel>(pageViewModel);
        }

        /// <summary>
        /// Runs when the patch page reports a selection. The old task's StateChanged handler is
        /// removed before _task is replaced, so state changes from the old task no longer reach
        /// OnStateChanged. _patchName is stored before the task starts, because
        /// OnTaskDetailTypeChanged appends it to the patch-stage messages. If creating or running
        /// the task throws, Working is set back to false and the error is logged; SetTaskInitState
        /// runs before the try.
        /// </summary>
        protected override async void OnSelectedPatch(object sender, PatchInfo info)
        {
            this.SetTaskInitState();
            try
            {
                base.Working = true;
                this.CancelCommand.IsVisible = true;
                if (_task != null)
                {
                    _task.StateChanged -= this.OnStateChanged;
                }

                _patchName = info.PatchName;
                _task = new PushPatchTask(this.Terminal, info, 0);
                _task.StateChanged += this.OnStateChanged;
                base.TaskDetailType = Protocol.Infrastructures.DetailType.DownLoadPacth;
                _remoteManagementManager.AddOrUpdateWorkTerminal(this.Terminal);
                await _task.Excute();
            }
            catch (Exception ex)
            {
                base.Working = false;
                Logger.WriteLineError($"Push patch error:{ex}");
            }
        }

        /// <summary>
        /// _isTaskCancelled is cleared even when a guard then refuses the request. The patch page
        /// is built for this terminal alone, and OnSelectedPatch is subscribed before the page is
        /// shown.
        /// </summary>
        protected override async void OnPushPatch(object obj)
        {
            _isTaskCancelled = false;
            if (_canceling)
            {
                string hintMessage = String.Format(TranslateHelper.Translate("CancelTask"), this.DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }
            if (Working)
            {
                String hintMessage = string.Format(TranslateHelper.Translate("TerminalInWork"), this.DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }

            var patchViewModel = new SelectPatchPageViewModel(new[] { Terminal });
            patchViewModel.SelectedPatch += this.OnSelectedPatch;
            await _uiManager.ShowPageAsync<ISelectPatchPageViewModel>(patchViewModel);
        }

        /// <summary>
        /// Uses the same guards as the patch push. The date page is created with isSonopost false,
        /// so every DateType preset is offered.
        /// </summary>
        protected override async void OnGetLog(object obj)
        {
            _isTaskCancelled = false;
            if (_canceling)
            {
                string hintMessage = String.Format(TranslateHelper.Translate("CancelTask"), this.DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }
            if (Working)
            {
                String hintMessage = string.Format(TranslateHelper.Translate("TerminalInWork"), this.DisplayName);
                _uiManager.ShowHintMessage(hintMessage);
                return;
            }
      
            var selectDateModel = new SelectDateRangePageViewModel(false);
            selectDateModel.DateRangeSelected += OnDateRangeSelected;
            await _uiManager.ShowPageAsync<ISelectDateRangePageViewModel>(selectDateModel);
        }

        /// <summary>
        /// As on the patch path, an exception from Excute is caught here and Working is reset.
        /// </summary>
        private async void OnDateRangeSelected(object sender, SelectDateArgs e)
        {
            this.SetTaskInitState();
            try
            {
                if (_task != null)
                {
                    _task.StateChanged -= this.OnStateChanged;
                }
                base.Working = true;
                this.CancelCommand.IsVisible = true;
                // The task takes the confirmed From and To bounds and the download folder given to
                // the constructor.
                _task = new GetFileTask(this.Terminal, e.From, e.To, _downloadFolder, 0);
                _task.StateChanged += this.OnStateChanged;
                base.TaskDetailType = Protocol.Infrastructures.DetailType.PropareLogFile;
                _remoteManagementManager.AddOrUpdateWorkTerminal(this.Terminal);
                await _task.Excute();
            }
            catch (Exception ex)
            {
                base.Working = false;
                Logger.WriteLineError($"Get log error:{ex}");
            }
        }

        /// <summary>
        /// Success, Connected, Disconnected and Free clear the detail text. The three patch stages
        /// show the translated stage name followed by the last selected patch name. Any other type
        /// shows only its translated name.
        /// </summary>
        protected override void OnTaskDetailTypeChanged()
        {
            switch (TaskDetailType)
            {
                case Protocol.Infrastructures.DetailType.Success:
                case Protocol.Infrastructures.DetailType.Connected:
                case Protocol.Infrastructures.DetailType.Disconnected:
                case Protocol.Infrastructures.DetailType.Free:
                    TaskDetailMessage = string.Empty;
                    break;
                case Protocol.Infrastructures.DetailType.DownLoadPacth:
                case Protocol.Infrastructures.DetailType.ExtractPatchFile:
                case Protocol.Infrastructures.DetailType.PushPatchSuccess:
                    TaskDetailMessage = $"{TranslateHelper.Translate(TaskDetailType.ToString())} {_patchName}";
                    break;
                default:
                    TaskDetailMessage = $"{TranslateHelper.Translate(TaskDetailType.ToString())}";
                    break;
            }
        }

        /// <summary>
        /// On the first call the settings commands are created hidden. Each call then shows them
        /// only when the terminal passes IsValidForScriptEngineRemoteMaintain. The terminal info is
        /// updated before UpdateConnectMessage and UpdateProcessMessage run.
        /// </summary>
        public override void Update(TerminalDetail terminal)
        {
            if (this.SystemSettingCommand == null || this.PrinterSettingCommand == null)
            {
                this.SystemSettingCommand = new ButtonCommand(this.OpenSystemSettingWindow, "SystemSetting") { IsVisible = false };
                this.PrinterSettingCommand = new ButtonCommand(this.OpenPrinterSettingWindow, "PrinterSetting") { IsVisible = false };
            }

            var isVisible = terminal.IsValidForScriptEngineRemoteMaintain();
            this.SystemSettingCommand.IsVisible = isVisible;
            this.PrinterSettingCommand.IsVisible = isVisible;

            this.UpdateTerminalInfo(terminal);
            UpdateConnectMessage();
            UpdateProcessMessage();
        }
    }
}
