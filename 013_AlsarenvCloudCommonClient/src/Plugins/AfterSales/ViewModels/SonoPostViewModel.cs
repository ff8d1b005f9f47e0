/*
 * Per-terminal view model for a SonoPost device that drives restart, patch push and log retrieval
 * on top of ServiceTerminalViewModel state. Push patch and get log refuse to start while a cancel
 * is pending or the terminal is Working; otherwise they open a selection page whose event starts a
 * PushPatchTask or GetFileTask. Each started task replaces the shared _task field, is watched
 * through OnStateChanged, and registers the terminal with _remoteManagementManager before it runs.
 * TaskDetailType changes are turned into TaskDetailMessage text, and patch states add the name
 * held in _patchName.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    public class SonoPostViewModel : ServiceTerminalViewModel
    {
        public SonoPostViewModel(TerminalDetail terminal, string downloadFolder) : base(terminal, downloadFolder)
        {
            // Restart is offered only for terminals whose SonopostVerson is Commercialization;
            // otherwise RestartCommand keeps the visibility the base gave it.
            if (terminal.SonopostVerson == SonopostVersonEnum.Commercialization)
            {
                RestartCommand.IsVisible = true;
            }
        }

        /// <summary>
        /// 重启事件
        /// </summary>
        /// <param name="obj"></param>
        protected override async void OnRestart(object obj)
        {
            try
            {
                // Working is set for the whole restart and cleared in finally, whether the restart
                // succeeds or throws.
                Working = true;
                var restartTask = new RestartTask(Terminal);
                await restartTask.Restart();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Restart error:{e}");
            }
            finally
            {
                Working = false;
            }
        }

        /// <summary>
        /// Replaces Terminal with the new detail object, so later tasks are created against it,
        /// then copies the displayed fields; the connect and process messages are rebuilt last.
        /// </summary>
        public override void Update(TerminalDetail terminal)
        {
            this.Terminal = terminal;
            this.IsOnline = this.Terminal.Status == TerminalStatus.OnLine;
            this.DisplayName = this.Terminal.DisplayName;
            this.Model = this.Terminal.Model;
            this.AppVersion = this.Terminal.AppVersion;
            this.OsVersion = this.Terminal.OsVersion;
            UpdateConnectMessage();
            UpdateProcessMessage();
        }
        protected override async void OnSelectedPatch(object sender, PatchInfo info)
        {
            SetTaskInitState();
            try
            {
                Working = true;
                CancelCommand.IsVisible = true;

                //Sonopost 推广有bug，无法给一台机器发送补丁时，订阅该设备的上一次事件，先移除
                if (_task != null)
                    _task.StateChanged -= OnStateChanged;

                // _patchName must be set before TaskDetailType moves to a patch state, because
                // OnTaskDetailTypeChanged appends it to those messages.
                _patchName = info.PatchName;
                // The new task is subscribed only after the old one was unsubscribed above, so
                // state events from the previous task no longer reach OnStateChanged.
                _task = new PushPatchTask(Terminal, info, 100);
                _task.StateChanged += OnStateChanged;
                TaskDetailType = DetailType.ExecutingPatching;

                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
                await _task.Excute();
            }
            catch (Exception e)
            {
                // A failure while starting clears Working so the terminal accepts new commands.
                // The exception is logged and not rethrown, because an async void handler has no
                // caller to observe it.
                Working = false;
                Logger.WriteLineError($"Push patch error:{e}");
            }
        }
        protected override async void OnGetLog(object obj)
        {
            // The cancelled flag is reset on every request, even one that is then refused below.
            _isTaskCancelled = false;
            // A pending cancel is checked before Working, so a terminal that is both cancelling
            // and busy shows the cancel hint.
            if (_canceling)
            {
                var format = TranslateHelper.Translate("CancelTask");
                var message = string.Format(format, DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }
            if (Working)
            {
                var format = TranslateHelper.Translate("TerminalInWork");
                var message = string.Format(format, DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // The page reports the chosen range through DateRangeSelected; the handler, not this
            // method, starts the file task.
            var vm = new SelectDateRangePageViewModel(true);
            vm.DateRangeSelected += OnDateRangeSelected;
            await _uiManager.ShowPageAsync<ISelectDateRangePageViewModel>(vm);
        }

        private async void OnDateRangeSelected(object sender, SelectDateArgs e)
        {
            SetTaskInitState();
            try
            {
                //2018-7-12 获取文件也同样 订阅一次上次订阅的事件，先移除
                if (_task != null)
                    _task.StateChanged -= OnStateChanged;

                Working = true;
                CancelCommand.IsVisible = true;
                // Files for the range e.From to e.To are fetched into _downloadFolder; the
                // previous task's subscription was removed first, as for patches.
                _task = new GetFileTask(Terminal, e.From, e.To, _downloadFolder, 100);
                _task.StateChanged += OnStateChanged;
                TaskDetailType = DetailType.ExecutingGetFile;

                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
                await _task.Excute();
            }
            catch (Exception ex)
            {
                Working = false;
                Logger.WriteLineError($"Get log error:{ex}");
            }
        }
        protected override async void OnPushPatch(object obj)
        {
            // Same guard order as OnGetLog: a pending cancel takes precedence over the busy check.
            if (_canceling)
            {
                var format = TranslateHelper.Translate("CancelTask");
                var message = string.Format(format, DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }
            if (Working)
            {
                var format = TranslateHelper.Translate("TerminalInWork");
                var message = string.Format(format, DisplayName);
                _uiManager.ShowHintMessage(message);
                return;
            }

            // The patch page gets a one-element list holding only this terminal, and its
            // SelectedPatch event leads to OnSelectedPatch.
            var vm = new SelectSonopostPatchPageViewModel(new global::System.Collections.Generic.List<TerminalDetail>() { Terminal });
            vm.SelectedPatch += OnSelectedPatch;
            await _uiManager.ShowPageAsync<ISelectSonopostPatchPageViewModel>(vm);
        }

        protected override void OnTaskDetailTypeChanged()
        {
            // Waiting, restart and normal states clear the message. Patch states add the patch
            // name after the translated state, and the low-version group shares one
            // "SONOPOSTLowVersion" text. Any other state is translated by its own enum name.
            // Example: PatchFail with _patchName "P1" gives the translation of "PatchFail"
            // followed by " P1".
            switch (TaskDetailType)
            {
                case DetailType.WaitingTransfer:
                case DetailType.WaitingSetNetwork:
                case DetailType.Restarted:
                case DetailType.WorkNormaly:
                    TaskDetailMessage = string.Empty;
                    break;
                case DetailType.ExecutingPatching:
                case DetailType.PatchSuccess:
                case DetailType.PatchFail:
                    TaskDetailMessage = TranslateHelper.Translate(TaskDetailType.ToString()) + " " + _patchName;
                    break;
                case DetailType.PatchVersionTooLow:
                case DetailType.NotSupportPullCommand:
                case DetailType.NotSupportPullFile:
                case DetailType.ConfigLowVersion:
                    TaskDetailMessage = $"{TranslateHelper.Translate("SONOPOSTLowVersion")}";
                    break;
                case DetailType.SONOPOSTConnectedError:
                    TaskDetailMessage = $"{TranslateHelper.Translate("SONOPOSTConnectedError")}";
                    break;
                case DetailType.SONOPOSTAbnormalDisconnect:
                    TaskDetailMessage = $"{TranslateHelper.Translate("SONOPOSTAbnormalDisconnect")}";
                    break;
                default:
                    TaskDetailMessage = TranslateHelper.Translate(TaskDetailType.ToString());
                    break;
            }
        }
    }
}
