/*
 * Downloads a log archive, named by a file token, to a local path and fills the second half of a
 * combined log job's progress, from 0.5 to 1. Excute creates a fresh cancellation source,
 * publishes a Progressing status and awaits the remote manager's file download, whose callbacks go
 * through OnProgress. Cancel trips that source and resets progress. Each status it publishes is a
 * new TaskStatusInfo, so every progress callback raises StateChanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class DownloadLogTask : RmTask
    {
        private readonly string _fileToken;
        private readonly string _downloadFile;
        /// <summary>
        /// Bounds of this task's share of the overall progress; GetLogTask covers 0 to 0.5 before
        /// it.
        /// </summary>
        private readonly double _minProcess = 0.5;
        private readonly double _maxProcess = 1;
        private CancellationTokenSource _cancelTokenSource;

        public DownloadLogTask(TerminalDetail terminal, string downloadFile, string fileToken) : base(terminal)
        {
            TaskType = Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetLog;
            _downloadFile = downloadFile;
            _fileToken = fileToken;
        }

        public async override System.Threading.Tasks.Task Cancel()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                if (_cancelTokenSource != null)
                {
                    _cancelTokenSource.Cancel();
                    // Clearing the field after cancelling makes a second Cancel do nothing until
                    // Excute creates a new source.
                    _cancelTokenSource = null;
                }
                ProgressPercent = 0;
            }); 
        }

        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            // Removes the partly written file so the retried download starts from no file; unlike
            // the base version, no connect request is sent here.
            if (File.Exists(_downloadFile))
            {
                File.Delete(_downloadFile);
            }

            return await Excute();
        }

        public async override Task<RmTerminalStatus> Excute()
        {
            try
            {
                _cancelTokenSource = new CancellationTokenSource();
                ProgressPercent = _minProcess;
                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetLog,
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing,
                    Alsaren.vCloud.Protocol.Infrastructures.DetailType.DownloadLog);
                // Only the last '/'-separated segment of the token is passed, so "a/b/log.zip"
                // gives "log.zip"; a token without '/' is passed whole.
                await RemoteManager.GetFileAsync(_fileToken.Split('/').Last(), _downloadFile, OnProgress,
                    _cancelTokenSource);
                return RmTerminalStatus.Success;
            }
            catch (Exception ex)
            {
                // A cancellation arrives as an exception with this exact message; it is logged and
                // returns UnknownError but leaves the status as it was instead of marking it
                // Failed.
                if (ex.Message != "Process canceled")
                {
                    TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetLog,
                        Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                        Alsaren.vCloud.Protocol.Infrastructures.DetailType.DownloadLogError);
                }
                Logger.WriteLineError($"get terminal log failed:{ex}");
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnProgress(double d)
        {
            // Maps the download fraction d from 0..1 onto 0.5..1: d = 0.4 gives 0.5 + 0.5 × 0.4 =
            // 0.7.
            ProgressPercent = _minProcess + (_maxProcess - _minProcess) * d;

            // Only a fraction of 1 or more reaches this else and reports Finished with
            // GetLogSuccess, which GetFileTask treats as the end of the whole job.
            if (ProgressPercent < 1)
            {
                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetLog,
                Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing,
                Alsaren.vCloud.Protocol.Infrastructures.DetailType.DownloadLog);
            }
            else
            {
                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetLog,
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished,
                    Alsaren.vCloud.Protocol.Infrastructures.DetailType.GetLogSuccess);
            }
        }
    }
}
