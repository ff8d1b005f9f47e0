/*
 * Runs a remote-maintenance connect to one terminal and keeps its outcome in TaskStatus. Excute
 * checks the terminal's version, subscribes to RemoteManager.ProcessChanged, starts a one-second
 * watchdog and then sends the connect request. Matching progress events update ProgressPercent and
 * TaskStatus, and a non-Doing status unsubscribes and sets the wait event, which ends the
 * watchdog. A failed send or an expired countdown records a failure instead. The wait event,
 * countdown and TaskStatus are shared by the caller, the event handler and the watchdog task.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Threading;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class ConnectTask : RmTask
    {
        private readonly ManualResetEvent _waitEvent=new ManualResetEvent(false);

        /// <summary>
        /// Counts down once per second in the watchdog; a reconnect resets it to the full wait.
        /// </summary>
        private int _connectTimeOut = 10;

        /// <summary>
        /// TaskType must be Connect here because OnProcessChanged compares each event's task type
        /// against it.
        /// </summary>
        public ConnectTask(TerminalDetail terminal) : base(terminal)
        {
            TaskType = TaskType.Connect;
        }

        /// <summary>
        /// The returned status is only the send result; TaskStatus can still change afterwards
        /// through progress events or the watchdog.
        /// </summary>
        public override async Task<RmTerminalStatus> Excute()
        {
            RmTerminalStatus status;
            if (Terminal.IsValidForRemoteMaintain())
            {
                RemoteManager.ProcessChanged += OnProcessChanged;
                // The watchdog starts before the request is awaited, so a request that never
                // produces a final event still times out.
                CheckConnectTime();
                status = await RemoteManager.SendConnectRequestAsync(Terminal.Id);
                if (status!= RmTerminalStatus.Success)
                {
                    StopConnect(status);
                }
            }
            else
            {
                // When the version check fails, no subscription or watchdog is started, so the
                // failure is recorded directly.
                status = RmTerminalStatus.TerminalVersionNotMatch;
                TaskStatus = new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Fail, DetailType.TerminalVersionNotMatch);
            }

            return status;
        }

        /// <summary>
        /// Reuses the same instance and wait event, with the countdown reset to the full wait.
        /// </summary>
        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            _connectTimeOut = 10;
            return await Excute();
        }

        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            // Events for other terminals or other task types arrive at this handler too and must
            // be ignored.
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType)
            {
                return;
            }
            ProgressPercent = e.Percent;
            // Any status other than Doing is final: the handler unsubscribes and releases the
            // watchdog, then records the status.
            if (e.RunTaskStatus != Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Doing)
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
                _waitEvent.Set();
            }
            TaskStatus = new TaskStatusInfo(e.RunTaskType, e.RunTaskStatus, e.RunDetailType);
        }

        private void StopConnect(RmTerminalStatus status)
        {
            _waitEvent.Set();
            // TerminalBusy is reported as TerminalChildProcessNotReady, and every other
            // non-success result is reported as Timeout.
            if (status == RmTerminalStatus.TerminalBusy)
            {
                TaskStatus =
                    new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Fail, DetailType.TerminalChildProcessNotReady);
            }
            else
            {
                TaskStatus =
                    new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Fail, DetailType.Timeout);
            }
            RemoteManager.ProcessChanged -= OnProcessChanged;
        }

        private void CheckConnectTime()
        {
            // The event is reset first so that, on a reconnect, a signal left from the previous
            // run does not end the new watchdog at once.
            _waitEvent.Reset();
            System.Threading.Tasks.Task.Run(() =>
            {
                // WaitOne returns false after each one-second wait, so each pass is one tick. For
                // example, from 10 with no final event, the tenth tick reaches 0 and marks a
                // timeout after about ten seconds.
                while (!_waitEvent.WaitOne(TimeSpan.FromSeconds(1)))
                {
                    _connectTimeOut--;
                    if (_connectTimeOut <= 0)
                    {
                        // The handler is removed so that late progress events cannot overwrite the
                        // timeout failure.
                        RemoteManager.ProcessChanged -= OnProcessChanged;
                        TaskStatus =
                            new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Fail, DetailType.Timeout);
                        Logger.WriteLineWarn($"ConnectTask ConnectTime Timeout DetailType:{DetailType.Timeout}");
                        break;
                    }
                }
            });
        }
    }
}
