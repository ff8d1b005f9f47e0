/*
 * Base for remote maintenance tasks on one terminal: it holds the task's progress and status,
 * raises StateChanged when the status object changes, and offers a no-response watchdog.
 * CheckResponse starts a background loop that counts seconds until StopCheckResponseTime sets the
 * shared event; each status change resets the count, and reaching NoResponseMaxTime calls
 * SetTaskStatus, which disconnects the terminal and reports an abnormal disconnect. Subclasses
 * override Excute, Cancel and TaskReconnect; the base versions do nothing, return UnknownError, or
 * send a connect request.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class RmTask
    {
        /// <summary>
        /// Seconds since the watchdog started or the status last changed.
        /// </summary>
        int _responseTime;
        protected int NoResponseMaxTime { get; set; }

        /// <summary>
        /// Set to end the watchdog loop; reset by CheckResponse so a new loop can run.
        /// </summary>
        readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        public event EventHandler StateChanged;

        protected IRemoteManagementManager RemoteManager;

        public Protocol.Infrastructures.TaskType TaskType { get; protected set; }

        private double _progressPercent;

        public double ProgressPercent
        {
            get => _progressPercent;
            // Setting progress raises no event; listeners see it with the next status change.
            protected set
            {
                if (!_progressPercent.Equals(value))
                {
                    _progressPercent = value;
                }
            }
        }

        private TaskStatusInfo _taskStatus;

        public TaskStatusInfo TaskStatus
        {
            get => _taskStatus;
            protected set
            {
                // TaskStatusInfo does not overload ==, so this compares references: every new
                // instance raises StateChanged even with equal values, and assigning the same
                // instance again does not.
                if (_taskStatus != value)
                {
                    _taskStatus = value;
                    OnStateChanged();
                }
            }
        }

        public TerminalDetail Terminal { get; }


        protected RmTask(TerminalDetail terminal)
        {
            // Default of 20 seconds without a status change before the watchdog gives up.
            NoResponseMaxTime = 20;
            RemoteManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            Terminal = terminal;

            _progressPercent = 0;
        }

        public virtual async System.Threading.Tasks.Task Cancel()
        {
            await System.Threading.Tasks.Task.Run(() => { });
        }

        public virtual async Task<RmTerminalStatus> Excute()
        {
            return await System.Threading.Tasks.Task.Run(() => RmTerminalStatus.UnknownError);
        }

        public virtual async Task<RmTerminalStatus> TaskReconnect()
        {
            return await RemoteManager.SendConnectRequestAsync(Terminal.Id);
        }


        protected void OnStateChanged()
        {
            ResetResponseTime();
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void CheckResponse()
        {
            ResetResponseTime();
            _waitEvent.Reset();
            System.Threading.Tasks.Task.Run(() =>
            {
                // WaitOne returns false for each second the event stays unset; with the default
                // 20, the 20th silent second calls SetTaskStatus.
                while (!_waitEvent.WaitOne(TimeSpan.FromSeconds(1)))
                {
                    _responseTime++;
                    if (_responseTime >= NoResponseMaxTime)
                    {
                        SetTaskStatus();
                        // Setting the event ends the loop, so the timeout handling runs once per
                        // CheckResponse.
                        _waitEvent.Set();
                    }
                }
            });
        }

        /// <summary>
        /// async void: the watchdog does not wait for the disconnect request to finish.
        /// </summary>
        protected virtual async void SetTaskStatus()
        {
            try
            {
                await RemoteManager.SendDisconnectRequestAsync(Terminal.Id);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"HandleAbnormalDisconnect error: {e}");
            }
            finally
            {
                // Raised whether or not the disconnect request succeeded.
                RemoteManager.RaiseTerminalDisconnect(Terminal.Id, Protocol.Infrastructures.DisconnectType.Abnormal);
            }
        }

        private void ResetResponseTime()
        {
            _responseTime = 0;
        }

        public void StopCheckResponseTime()
        {
            _waitEvent.Set();
        }
    }

    /// <summary>
    /// Carries type, status and detail without setters, so each status update needs a new instance.
    /// </summary>
    public class TaskStatusInfo
    {
        public Protocol.Infrastructures.TaskType TaskType { get; }
        public Protocol.Infrastructures.TaskStatus TaskStatus { get; }

        public Protocol.Infrastructures.DetailType DetailType { get; }

        public TaskStatusInfo(Protocol.Infrastructures.TaskType taskType, Protocol.Infrastructures.TaskStatus taskStatus,
            Protocol.Infrastructures.DetailType detailType)
        {
            TaskType = taskType;
            TaskStatus = taskStatus;
            DetailType = detailType;
        }
    }
}
