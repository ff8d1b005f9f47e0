/*
 * Fetches a terminal's logs for a date range in two chained stages and presents them as one task.
 * A GetLogTask asks the terminal to collect logs and report a file token, covering progress 0 to
 * 0.5. When it completes, OnStateChanged starts a DownloadLogTask for that token, covering 0.5 to
 * 1. OnStateChanged copies each child's progress and status onto this task and resets the response
 * timer on every child update. Cancel and TaskReconnect act on whichever child is still
 * referenced.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using System.IO;
using RmTaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class GetFileTask:RmTask
    {
        private readonly string _downloadFolder;
        private GetLogTask _getLog;
        private DownloadLogTask _downloadLog;
        /// <summary>
        /// Full local target path, rebuilt each time a download stage starts.
        /// </summary>
        private string _downloadFilePatch;
        private string _fileToken;
        public DateTime From { get; }
        public DateTime To { get; }

        private void UpdateDownloadFilePath()
        {
             // Files go into a subfolder for each terminal, named Name(Description). The file name
             // holds the From and To days plus the current local time to the second, so repeated
             // downloads of the same range get distinct names if they start in different seconds.
             var terminalDescription = Terminal.Name+"("+Terminal.Description+")";
            var fileName = $"{From:yyyy-MM-dd}~{To:yyyy-MM-dd}_{DateTime.Now:yyMMddHHmmss}.zip";
            _downloadFilePatch = Path.Combine(_downloadFolder, terminalDescription, fileName);
        }

        public GetFileTask(TerminalDetail terminal,DateTime startTime, DateTime endTime,string downloadFolder,int timeOutSec=0)
            : base(terminal)
        {
            From = startTime;
            To = endTime;
            TaskType = TaskType.UploadLog;
            _downloadFolder = downloadFolder;
            _getLog = new GetLogTask(terminal, startTime, endTime);
            _getLog.StateChanged += OnStateChanged;
            // Zero or a negative value keeps the inherited no-response limit.
            if (timeOutSec>0)
            {
                this.NoResponseMaxTime = timeOutSec;
            }
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            StopCheckResponseTime();
            TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Canceling, DetailType.ExecutingCancel);
            if (_getLog != null)
            {
                // Each child is detached before it is cancelled, so the statuses it sets while
                // cancelling are not copied onto this task.
                _getLog.StateChanged -= OnStateChanged;
                await _getLog.Cancel();
                // After cancelling the collection stage, waits three seconds on a pool thread
                // before continuing.
                await System.Threading.Tasks.Task.Run(() => System.Threading.Thread.Sleep(3000));
            }
            if (_downloadLog != null)
            {
                _downloadLog.StateChanged -= OnStateChanged;
                await _downloadLog.Cancel();
            }
            // Canceling was set at the start and Cancel is set only here, after both stages have
            // been handled.
            TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Cancel, DetailType.ExecutingCancel);
        }
        public override async Task<RmTerminalStatus> Excute()
        {
            // Only the collection stage runs here. The download stage is started from
            // OnStateChanged once a file token exists.
            CheckResponse();
            return await _getLog.Excute();
        }
        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            try
            {
                var result = await base.TaskReconnect();
                if (result == RmTerminalStatus.Success)
                {
                    // A reconnect that finds the task mid-cancel finishes the cancellation instead
                    // of resuming.
                    if (TaskStatus.TaskStatus==RmTaskStatus.Canceling)
                    {
                        await Cancel();
                        return result;
                    }

                    if (TaskStatus.TaskStatus!= RmTaskStatus.Completed && TaskStatus.TaskStatus != RmTaskStatus.Cancel)
                    {
                        // The collection stage restarts from zero progress with a fresh response
                        // check. Once that stage has finished, _getLog is null and only the
                        // download stage is restarted.
                        if (_getLog != null)
                        {
                            StopCheckResponseTime();
                            CheckResponse();
                            ProgressPercent = 0.0;
                            OnStateChanged();
                            result = await _getLog.TaskReconnect();
                        }
                        else if (_downloadLog != null)
                        {
                            result = await _downloadLog.TaskReconnect();
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                StopCheckResponseTime();
                TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Failed, DetailType.TaskReconnectError);
                Logger.WriteLineError($"GetFileTask reconnect error {ex}");
                return RmTerminalStatus.UnknownError;
            }
        }
        private void OnStateChanged(object sender, EventArgs e)
        {
            var log = sender as GetLogTask;
            if (log != null)
            {
                ResetResponseTime();
                ProgressPercent = log.ProgressPercent;
                TaskStatus = log.TaskStatus;
                if (TaskStatus.TaskStatus == RmTaskStatus.Completed)
                {
                    // The token is read before the completed collection stage is dropped. Setting
                    // _getLog to null is what makes Cancel and TaskReconnect move on to the
                    // download stage.
                    _fileToken = log.FileToken;
                    RunDownloadLogTask();
                    _getLog.StateChanged -= OnStateChanged;
                    _getLog = null;
                }
            }
            var download = sender as DownloadLogTask;
            if (download != null)
            {
                ResetResponseTime();
                ProgressPercent = download.ProgressPercent;
                TaskStatus = download.TaskStatus;
                if (TaskStatus.TaskStatus == RmTaskStatus.Completed)
                {
                    // A completed download ends response checking and detaches from the child.
                    StopCheckResponseTime();
                    _downloadLog.StateChanged -= OnStateChanged;
                    _getLog = null;
                }
            }
        }
        /// <summary>
        /// As an async void method, it is not awaited by OnStateChanged; the download's outcome
        /// arrives only through the DownloadLogTask's StateChanged events. Subscribing before
        /// Excute means the first progress update is already handled.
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
