/*
 * Downloads a file identified by a token to a local path and reports progress only in the upper
 * half of the range, from 0.5 to 1. Excute creates a fresh cancellation source, sets a Running
 * status and awaits RemoteManager.GetFileAsync, which reports through OnProgress. Cancel signals
 * that source. TaskReconnect first deletes any partial file and then runs Excute again from the
 * start.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.IO;
using Alsaren.IUS.Common.Log;
using RmTaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class DownloadLogTask:RmTask
    {
        private readonly string _fileToken;
        private readonly string _downloadFile;
        private CancellationTokenSource _cancelTokenSource;
        /// <summary>
        /// Lower bound of this task's progress band: a download starts at 0.5 because GetLogTask's
        /// collection stage fills 0 to 0.5.
        /// </summary>
        private readonly double _minProcess = 0.5;
        private readonly double _maxProcess = 1;

        public DownloadLogTask(TerminalDetail terminal, string downloadFile,string fileToken)
            : base(terminal)
        {
            TaskType = TaskType.UploadLog;
            _downloadFile = downloadFile;
            _fileToken = fileToken;
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                if (_cancelTokenSource != null)
                {
                    _cancelTokenSource.Cancel();
                    // Clearing the field makes a second Cancel call do nothing until Excute
                    // creates a new source.
                    _cancelTokenSource = null;
                }
                
                ProgressPercent = 0;
            });
        }

        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            if (File.Exists(_downloadFile))
            {
                // Removes any partial file left by the interrupted attempt before Excute starts
                // again.
                File.Delete(_downloadFile);
            }
            return await Excute();
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                _cancelTokenSource = new CancellationTokenSource();
                ProgressPercent = _minProcess;
                TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Running,
                    DetailType.ExecuteDownloadFilePath);
                await RemoteManager.GetFileAsync(_fileToken, _downloadFile, OnProgress,_cancelTokenSource);
                return RmTerminalStatus.Success;
            }
            catch (Exception ex)
            {
                // A failure whose message is exactly "Process canceled" leaves the status
                // untouched, so a cancelled download is not reported as Failed. Both paths still
                // log and return UnknownError.
                if (ex.Message!="Process canceled")
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Failed,
                        DetailType.ErrorGetVTerminalLog);
                }
                Logger.WriteLineError($"get terminal log failed:{ex}");
                return RmTerminalStatus.UnknownError;
            }
        }
        private void OnProgress(double d)
        {
            // Maps the fraction d from 0–1 into 0.5–1: d = 0.4 gives 0.5 + 0.5 × 0.4 = 0.7. The
            // larger of this value and the current one is kept, so reported progress never moves
            // backwards.
            var p = _minProcess + (_maxProcess - _minProcess) * d;
            ProgressPercent = p > ProgressPercent ? p : ProgressPercent;
            // The status turns Completed only once progress reaches 1, which happens when d is 1.
            if (ProgressPercent<1)
            {
                TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Running,
                    DetailType.ExecuteDownloadFilePath);
            }
            else
            {
                TaskStatus = new TaskStatusInfo(TaskType.UploadLog, RmTaskStatus.Completed,
                    DetailType.CompleteDownloadFilePath);
            }
        }
    }
}
