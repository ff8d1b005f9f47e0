/*
 * Connects the client to one terminal for remote maintenance and reports the outcome through
 * TaskStatus. Excute checks that the terminal qualifies, subscribes to the manager's progress
 * events, starts a one-second countdown on a background task, and only then sends the connect
 * request. The wait ends in one of three ways: a final progress event for this terminal and task
 * type, a non-success send result handled by StopConnect, or the countdown reaching zero.
 * _waitEvent and _connectTimeOut are shared by the calling flow, the event handler and the
 * countdown task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    /// <summary>
    /// Connect任务
    /// </summary>
    public class ConnectTask : RmTask
    {
        /// <summary>
        /// 等待时定义事件
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        /// <summary>
        /// 连接等待时间
        /// </summary>
        private int _connectTimeOut = 10;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="terminal">数据模型</param>
        public ConnectTask(TerminalDetail terminal)
            : base(terminal)
        {
            TaskType = TaskType.Connect;
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <returns>执行任务返回的状态</returns>
        public override async Task<RmTerminalStatus> Excute()
        {
            RmTerminalStatus status;
            // A terminal that fails this check gets no request and no countdown, and the task
            // fails at once with a version error.
            if (Terminal.IsValidForRemoteMaintain())
            {
                // Subscribing and starting the countdown before the send lets progress reported
                // while the request is awaited reach OnProcessChanged.
                RemoteManager.ProcessChanged += OnProcessChanged;
                CheckConnectTime();

                status = await RemoteManager.SendConnectRequestAsync(Terminal.Id);
                // A refused request ends the countdown and sets the failure status now, rather
                // than after the timeout.
                if (status != RmTerminalStatus.Success)
                {
                    StopConnect(status);
                }
            }
            else
            {
                status = RmTerminalStatus.TerminalVersionNotMatch;
                TaskStatus = new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.VersionError);
            }

            return status;
        }

        /// <summary>
        /// Excute到Reconnect的任务，应该替换结果执行的方法
        /// </summary>
        /// <returns>执行任务返回的状态</returns>
        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            // A reconnect runs the whole connect again, with _connectTimeOut reset so the second
            // attempt gets the full wait.
            _connectTimeOut = 10;
            return await Excute();
        }

        /// <summary>
        /// 查看状态
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">状态内容</param>
        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType)
            {
                return;
            }

            ProgressPercent = e.Percent;
            // Any status other than Progressing is final, so the handler detaches itself and
            // releases the countdown loop.
            if (e.RunTaskStatus != Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing)
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
                _waitEvent.Set();
            }

            // Every matching event, progress or final, replaces TaskStatus with the reported type,
            // status and detail.
            TaskStatus = new TaskStatusInfo(e.RunTaskType, e.RunTaskStatus, e.RunDetailType);
        }

        /// <summary>
        /// 停止Connect
        /// </summary>
        /// <param name="status">状态</param>
        private void StopConnect(RmTerminalStatus status)
        {
            _waitEvent.Set();
            // TerminalBusy keeps its own detail, and every other failed result is reported as
            // ConnectedError.
            if (status == RmTerminalStatus.TerminalBusy)
            {
                TaskStatus = new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.TerminalBusy);
            }
            else
            {
                TaskStatus = new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.ConnectedError);
            }

            RemoteManager.ProcessChanged -= OnProcessChanged;
        }

        /// <summary>
        /// 检查connect时间
        /// </summary>
        private void CheckConnectTime()
        {
            // Reset clears a Set left over from an earlier attempt, which would otherwise end the
            // new countdown at once.
            _waitEvent.Reset();
            System.Threading.Tasks.Task.Run(() =>
            {
                // WaitOne returns false for each second the event stays unset, and each such
                // second takes one from the counter. Starting at 10, ten silent seconds bring it
                // to 0 and the task fails with ConnectedError. Excute does not await this loop.
                while (!_waitEvent.WaitOne(TimeSpan.FromSeconds(1)))
                {
                    _connectTimeOut--;
                    if (_connectTimeOut <= 0)
                    {
                        RemoteManager.ProcessChanged -= OnProcessChanged;
                        TaskStatus = new TaskStatusInfo(TaskType.Connect, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.ConnectedError);
                        break;
                    }
                }
            });
        }
    }
}
