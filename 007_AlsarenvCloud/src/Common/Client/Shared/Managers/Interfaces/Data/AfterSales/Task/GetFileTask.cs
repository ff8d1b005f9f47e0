/*
 * Runs a two-stage log retrieval for one terminal: a GetLogTask asks the terminal to prepare logs
 * for a date range and yields a file token, then a DownloadLogTask fetches that file into a folder
 * per terminal. Both children report through one StateChanged handler, which copies their progress
 * and status onto this task, so listeners see one job running from 0 to 1. The get-log child is
 * dropped once it finishes, and that null field tells TaskReconnect which stage to resume. Cancel,
 * reconnect and the inherited no-response watchdog act on whichever child is current.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class GetFileTask : RmTask
    {
        private readonly string _downloadFolder;
        private GetLogTask _getLog;
        private DownloadLogTask _downloadLog;
        private string _downloadFilePatch;
        private string _fileToken;

        public DateTime From { get; }
        public DateTime To { get; }

        private void UpdateDownloadFilePath()
        {
            var ter = $"{Terminal.Name}({Terminal.Description})";
            var file = $"{From:yyyy-MM-dd}~{To:yyyy-MM-dd}.zip";
            // Builds folder/Name(Description)/From~To.zip with both dates written as yyyy-MM-dd;
            // it runs before the download task is built because that task takes the path at
            // construction.
            _downloadFilePatch = Path.Combine(_downloadFolder, ter, file);
        }

        public GetFileTask(TerminalDetail terminal, DateTime startTime, DateTime endTime, string downloadFolder,
            int timeOutSec = 0) : base(terminal)
        {
            From = startTime;
            To = endTime;
            TaskType = Protocol.Infrastructures.TaskType.GetLog;
            _downloadFolder = downloadFolder;
            _getLog = new GetLogTask(terminal, startTime, endTime);
            _getLog.StateChanged += OnStateChanged;

            // A positive timeout replaces the base default of 20 seconds without a status change;
            // zero or a negative value keeps the default.
            if (timeOutSec > 0)
            {
                NoResponseMaxTime = timeOutSec;
            }
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            StopCheckResponseTime();
            // Canceling is published first, so a reconnect that arrives during the cancel
            // completes it instead of restarting the work.
            TaskStatus=new TaskStatusInfo(Protocol.Infrastructures.TaskType.GetLog,Protocol.Infrastructures.TaskStatus.Canceling, Protocol.Infrastructures.DetailType.GetLogCancel);
            if (_getLog != null)
            {
                // Unsubscribing before cancelling keeps the child's last status from being copied
                // over the Canceling and Canceled states set here.
                _getLog.StateChanged -= OnStateChanged;
                await _getLog.Cancel();
                // Holds for 3 seconds after the get-log cancel request before going on.
                await System.Threading.Tasks.Task.Run(()=> { System.Threading.Thread.Sleep(3000); });
            }

            if (_downloadLog != null)
            {
                _downloadLog.StateChanged -= OnStateChanged;
                await _downloadLog.Cancel();
            }

            TaskStatus = new TaskStatusInfo(Protocol.Infrastructures.TaskType.GetLog,
                Protocol.Infrastructures.TaskStatus.Canceled, Protocol.Infrastructures.DetailType.GetLogCancel);
        }

        public override async Task<RmTerminalStatus> Excute()
        {
           
            // The watchdog runs from here until the get-log stage reports Finished.
            CheckResponse();
            return await _getLog.Excute();
        }

        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            try
            {
                // The base call sends a connect request for the terminal; the stages are only
                // resumed when it returns Success.
                var status = await base.TaskReconnect();
                if (status == RmTerminalStatus.Success)
                {
                    if (TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Canceling)
                    {
                        await Cancel();
                        return status;
                    }

                    if (TaskStatus.TaskStatus != Protocol.Infrastructures.TaskStatus.Finished &&
                        TaskStatus.TaskStatus != Protocol.Infrastructures.TaskStatus.Canceled)
                    {
                        // A remaining get-log child means no token has arrived yet, so the
                        // watchdog is restarted, progress goes back to 0 and StateChanged is
                        // raised before the request is repeated.
                        if (_getLog != null)
                        {
                            StopCheckResponseTime();
                            CheckResponse();
                            ProgressPercent = 0;
                            OnStateChanged();
                            status = await _getLog.TaskReconnect();
                        }
                        else if (_downloadLog != null)
                        {
                            // Otherwise the download stage is resumed; its reconnect deletes the
                            // partial file and downloads again.
                            status = await _downloadLog.TaskReconnect();
                        }
                    }
                }

                return status;
            }
            catch (Exception ex)
            {
                StopCheckResponseTime();
                TaskStatus=new TaskStatusInfo(Protocol.Infrastructures.TaskType.GetLog,Protocol.Infrastructures.TaskStatus.Failed,Protocol.Infrastructures.DetailType.GetLogError);
                Logger.WriteLineError($"GetFileTask reconnect error {ex}");
                return RmTerminalStatus.UnknownError;
            }
        }

        protected override void SetTaskStatus()
        {
            try
            {
                // Logs any exception that escapes the base timeout handling so it does not leave
                // the watchdog loop.
                base.SetTaskStatus();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Task Run TimeOut Error:{ex}");
            }
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            if (sender is GetLogTask getTask)
            {
                ProgressPercent = getTask.ProgressPercent;
                // The child's status object is taken as is, so this task raises StateChanged
                // whenever that object differs from the one it already holds.
                TaskStatus = getTask.TaskStatus;
                if (TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Finished)
                {
                    StopCheckResponseTime();
                    // GetLogTask sets FileToken before its status, so the token read here is the
                    // current one.
                    _fileToken = getTask.FileToken;
                    RunDownloadLogTask();
                    _getLog.StateChanged -= OnStateChanged;
                    // Nulling the child sends later reconnects to the download branch.
                    _getLog = null;
                }
            }

            if (sender is DownloadLogTask downTask)
            {
                ProgressPercent = downTask.ProgressPercent;
                TaskStatus = downTask.TaskStatus;
                if (TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Finished)
                {
                    _downloadLog.StateChanged -= OnStateChanged;
                    _getLog = null;
                }
            }
        }

        /// <summary>
        /// async void: control returns to the caller at the download's first pending await, and
        /// DownloadLogTask.Excute handles its own errors.
        /// </summary>
        private async void RunDownloadLogTask()
        {
            UpdateDownloadFilePath();
            Logger.WriteLineInfo($"Get file token:{_fileToken}, _downloadFilePatch:{_downloadFilePatch}");
            _downloadLog = new DownloadLogTask(Terminal, _downloadFilePatch, _fileToken);
            _downloadLog.StateChanged += OnStateChanged;
            await _downloadLog.Excute();
        }
    }
}
