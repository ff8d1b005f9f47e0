/*
 * Drives one terminal's remote after-sales tasks: pushing a patch to it and fetching its logs.
 * OnPushPatch and OnGetLog refuse to start while a cancel is pending or the terminal is working,
 * and otherwise open a selection page. That page's event (SelectedPatch or DateRangeSelected) then
 * builds the matching task, subscribes OnStateChanged and awaits its execution. The current task,
 * Working, _canceling and _patchName are shared between these paths, and OnTaskDetailTypeChanged
 * turns the current stage into a translated message.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Log;
using System.Collections.Generic;
using DisplayPlugin;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// 用于处理单个 超声package post 推送 任务视图模型类
    /// </summary>
    public class SonoPostViewModel : ServiceTerminalViewModel
    {
        /// <summary>
        /// SonoPostViewModel 构造
        /// </summary>
        /// <param name="terminal">待更新任务基本信息</param>
        /// <param name="downloadFolder">下载存储路径</param>
        public SonoPostViewModel(TerminalDetail terminal, string downloadFolder) : base(terminal, downloadFolder)
        {

        }

        /// <summary>
        /// 更新任务基本属性
        /// </summary>
        /// <param name="terminal">待更新任务基本信息</param>
        public override void Update(TerminalDetail terminal)
        {
            // IsOnline is true only for the OnLine status; every other status gives false.
            Terminal = terminal;
            IsOnline = (this.Terminal.Status == TerminalStatus.OnLine);
            DisplayName = this.Terminal.DisplayName;
            Model = this.Terminal.Model;
            AppVersion = this.Terminal.AppVersion;
            OsVersion = this.Terminal.OsVersion;
            // Runs after every property is assigned, so both messages are built from the new
            // terminal's values.
            UpdateConnectMessage();
            UpdateProcessMessage();
        }
        /// <summary>
        /// 打补丁处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="info">补丁信息</param>
        protected override async void OnSelectedPatch(object sender, PatchInfo info)
        {
            SetTaskInitState();
            try
            {
                Working = true;
                CancelCommand.IsVisible = true;
                // Detaches the previous task so its late StateChanged events no longer reach this
                // view model once the new task is subscribed.
                if(_task != null)
                    _task.StateChanged -= OnStateChanged;
                // Stored before the detail type is set, because the DownLoadPacth message appends
                // this name.
                _patchName = info.PatchName;
                _task = new Managers.Interfaces.Data.AfterSales.Task.PushPatchTask(Terminal, info, 100);
                _task.StateChanged += OnStateChanged;
                TaskDetailType = DetailType.DownLoadPacth;
                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
                // The method is async void, so a failure from Excute is handled only by the catch
                // below and never reaches the caller.
                await _task.Excute();
            }
            catch (Exception ex)
            {
                // Only a thrown exception clears Working here; a normal completion leaves it as it
                // is.
                Working = false;
                Logger.WriteLineError(string.Format("Push patch error:{0}", ex));
            }
        }
        /// <summary>
        /// 获取超声日志处理方法
        /// </summary>
        /// <param name="obj"></param>
        protected override async void OnGetLog(object obj)
        {
            // Cleared before the guards, so a request that is then refused still resets the flag.
            _isTaskCancelled = false;
            // Checked before Working, so when both hold the user sees the cancel hint.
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
            // The task is not started here; it starts only when the page raises DateRangeSelected.
            var selectDateModel = new SelectDateRangePageViewModel(true);
            selectDateModel.DateRangeSelected += OnDateRangeSelected;
            await _uiManager.ShowPageAsync<ISelectDateRangePageViewModel>(selectDateModel);
        }

        /// <summary>
        /// Mirrors OnSelectedPatch, but it builds a log-fetch task over the chosen date range and
        /// saves the files into the download folder.
        /// </summary>
        private async void OnDateRangeSelected(object sender, SelectDateArgs e)
        {
            SetTaskInitState();
            try
            {
                if (_task != null)
                    _task.StateChanged -= OnStateChanged;
                Working = true;
                CancelCommand.IsVisible = true;
                // The e.From to e.To range and the download folder are passed through unchanged.
                _task = new Managers.Interfaces.Data.AfterSales.Task.GetFileTask(Terminal, e.From, e.To, _downloadFolder, 100);
                _task.StateChanged += OnStateChanged;
                TaskDetailType = DetailType.PropareLogFile;
                _remoteManagementManager.AddOrUpdateWorkTerminal(Terminal);
                await _task.Excute();
            }
            catch (Exception ex)
            {
                Working = false;
                Logger.WriteLineError(string.Format("Get log error:{0}", ex));
            }
        }
        /// <summary>
        /// 推送打补丁处理方法
        /// </summary>
        /// <param name="obj"></param>
        protected override async void OnPushPatch(object obj)
        {
            // Same guards as OnGetLog: first a pending cancel, then work already in progress.
            _isTaskCancelled = false;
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
            // The patch page gets a one-element list holding only this terminal.
            var sonopostpackage = new SelectSonopostPatchPageViewModel(new List<TerminalDetail> { Terminal });
            sonopostpackage.SelectedPatch += OnSelectedPatch;
            await _uiManager.ShowPageAsync<ISelectSonopostPatchPageViewModel>(sonopostpackage);
        }
        /// <summary>
        /// 更新任务详细信息的类型
        /// </summary>
        protected override void OnTaskDetailTypeChanged()
        {
            // Maps the stage to a message; for example, DownLoadPacth with _patchName "P1" yields
            // the translation of "DownLoadPacth" followed by " P1".
            switch (TaskDetailType)
            {
                case DetailType.Success:
                case DetailType.Connected:
                case DetailType.Disconnected:
                case DetailType.Free:
                    // States that need no detail text clear the message.
                    TaskDetailMessage = string.Empty;
                    break;
                case DetailType.DownLoadPacth:
                case DetailType.ExtractPatchFile:
                case DetailType.PushPatchSuccess:
                    TaskDetailMessage = TranslateHelper.Translate(this.TaskDetailType.ToString()) + " " + this._patchName;
                    break;
                case DetailType.ConnectedDeny:
                case DetailType.PushPatchDeny:
                case DetailType.GetLogDeny:
                case DetailType.VersionError:
                    // All four denial and version cases share the low-version text; ?? "" keeps
                    // the message non-null if Translate returns null.
                    TaskDetailMessage = TranslateHelper.Translate("SONOPOSTLowVersion") ?? "";
                    break;
                case DetailType.ConnectedError:
                    TaskDetailMessage = TranslateHelper.Translate("SONOPOSTConnectedError") ?? "";
                    break;
                case DetailType.AbnormalDisconnect:
                    TaskDetailMessage = TranslateHelper.Translate("SONOPOSTAbnormalDisconnect") ?? "";
                    break;
                default:
                    // Any other stage uses its enum name as the translation key and, unlike the
                    // cases above, has no null fallback.
                    TaskDetailMessage = TranslateHelper.Translate(this.TaskDetailType.ToString());
                    break;
            }
        }
    }
}
