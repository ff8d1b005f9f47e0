/*
 * Base for remote after-sales tasks on one terminal. It holds the task's status and progress and
 * raises StateChanged whenever a new status object is assigned. It also runs a no-response
 * watchdog: CheckResponse starts a background loop that counts seconds, every status change resets
 * the count, and when the count reaches NoResponseMaxTime, SetTaskStatus handles the timeout.
 * Subclasses override Excute, Cancel, TaskReconnect and SetTaskStatus, and call
 * StopCheckResponseTime when a final result arrives.
 */
using System;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    using System.Threading.Tasks;

    /// <summary>
    /// 售后远程任务类，都由远程任务类继承
    /// </summary>
    public class RmTask
    {
        /// <summary>
        /// Signalled to end the watchdog loop. It is created unsignalled and reset each time
        /// CheckResponse starts a new loop.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        /// <summary>
        /// Seconds counted by the watchdog since the last reset.
        /// </summary>
        private int _responseTime;

        /// <summary>
        /// Limit in one-second ticks; 20 unless a subclass sets another value.
        /// </summary>
        protected int NoResponseMaxTime { get; set; }

        protected IRemoteManagementManager RemoteManager;

        public TaskType TaskType { get; protected set; }

        private double _progressPercent;

        public double ProgressPercent
        {
            get { return _progressPercent; }
            protected set
            {
                // Only stores the value; progress alone raises no event.
                if (!_progressPercent.Equals(value))
                {
                    _progressPercent = value;
                }
            }
        }

        private TaskStatusInfo _taskStatus;

        public TaskStatusInfo TaskStatus
        {
            get { return _taskStatus; }
            protected set
            {
                // TaskStatusInfo has no equality override, so this is a reference check. Assigning
                // any newly built instance counts as a change, even one with identical values.
                if (_taskStatus != value)
                {
                    _taskStatus = value;
                    OnStateChanged();
                }
            }
        }

        public TerminalDetail Terminal { get; }

        public event EventHandler StateChanged;

        /// <summary>
        /// 远程任务类
        /// </summary>
        /// <param name="terminal">终端信息</param>
        protected RmTask(TerminalDetail terminal)
        {
            NoResponseMaxTime = 20;

            RemoteManager = AppManager.Instance.GetManager<IRemoteManagementManager>();
            Terminal = terminal;
            _progressPercent = 0;
        }

        /// <summary>
        /// 远程任务没有响应的处理，在子类中实现
        /// 当发送取消请求时，调用该方法
        /// </summary>
        public virtual async Task Cancel()
        {
            // The base Cancel does no work; subclasses supply the real cancellation.
            await Task.Run(() => {

            });
        }

        /// <summary>
        /// 远程任务执行过程，在子类中实现
        /// 当发送执行请求时，调用该方法
        /// </summary>
        /// <returns></returns>
        public virtual async Task<RmTerminalStatus> Excute()
        {
            // The base Excute does no work and always reports UnknownError.
            return await Task.Run(() =>
            {
                return RmTerminalStatus.UnknownError;
            });
        }

        /// <summary>
        /// 远程任务断线重连时的处理过程在子类中实现，默认情况下调用连接服务器接口。
        /// </summary>
        /// <returns></returns>
        public virtual async Task<RmTerminalStatus> TaskReconnect()
        {
            // Only asks the server to reconnect to the terminal; subclasses decide what to resume
            // afterwards.
            return await RemoteManager.SendConnectRequestAsync(Terminal.Id);
        }

        /// <summary>
        /// 在状态更改后应该做的事件：
        /// 首先重置计数器
        /// 然后调用回调
        /// </summary>
        protected void OnStateChanged()
        {
            // Resetting first gives every status change a fresh NoResponseMaxTime window before
            // handlers run.
            ResetResponseTime();
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 在发送任务请求后调用该接口，启动计时器等待服务器响应
        /// </summary>
        protected void CheckResponse()
        {
            ResetResponseTime();
            // Resetting the event lets a new loop run even after an earlier loop was stopped by
            // Set.
            _waitEvent.Reset();
            Task.Run(() =>
            {
                // WaitOne returns true once the event is set, which ends the loop, and each
                // one-second timeout adds a tick. With the default limit of 20 and no status
                // change, SetTaskStatus runs on the 20th tick, about 20 seconds after the start.
                while (!_waitEvent.WaitOne(TimeSpan.FromSeconds(1)))
                {
                    _responseTime++;

                    if (_responseTime >= NoResponseMaxTime)
                    {
                        SetTaskStatus();
                        // Setting the event after SetTaskStatus ends this loop, so one
                        // CheckResponse handles at most one timeout.
                        _waitEvent.Set();
                    }
                }
            });
        }

        /// <summary>
        /// 设置执行任务的状态，如果超时时完成，则需要取消任务
        /// 子类需要通过具体取消接口的时候重写该接口
        /// </summary>
        protected virtual async void SetTaskStatus()
        {
            try
            {
                // Timeout handling asks the server to drop the connection. As an async void method
                // it cannot be awaited by callers, so its exceptions are handled here.
                await RemoteManager.SendDisconnectRequestAsync(Terminal.Id);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("HandleAbnormalDisconnect error: {0}", ex));
            }
            finally
            {
                // Raised in finally, so listeners always learn of the abnormal disconnect, even
                // when the disconnect request failed.
                RemoteManager.RaiseTerminalDisconnect(Terminal.Id, DisconnectType.Abnormal);
            }
        }

        /// <summary>
        /// 重置执行超时计数器
        /// </summary>
        protected void ResetResponseTime()
        {
            _responseTime = 0;
        }

        /// <summary>
        /// 停止支持中时间计时器
        /// </summary>
        public void StopCheckResponseTime()
        {
            // The watchdog loop exits on its next wait without running SetTaskStatus.
            _waitEvent.Set();
        }

        /// <summary>
        /// 执行当前命令是否已经完成
        /// </summary>
        /// <returns></returns>
        public bool IsFinished()
        {
            // A null status counts as finished, so a task that never received a status is not
            // treated as running.
            return TaskStatus == null || TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Cancelled || TaskStatus.TaskStatus == Protocol.Infrastructures.TaskStatus.Finished;
        }
    }
}
