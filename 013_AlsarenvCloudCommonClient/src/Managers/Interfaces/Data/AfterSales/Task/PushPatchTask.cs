/*
 * Pushes a patch to one terminal as a remote-maintenance task and follows its progress. Excute
 * subscribes to the remote manager's progress event and starts the response check. It then either
 * runs a push-patch script or sends a plain push request, depending on the terminal. Matching
 * progress events update ProgressPercent and TaskStatus, and a non-running status stops the timer
 * and drops the subscription. Cancel, timeout, error and reconnect paths unsubscribe the handler
 * or call Excute again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    using System.Threading.Tasks;

    public class PushPatchTask : RmTask
    {
        /// <summary>
        /// The patch's FileToken and PatchName are sent on both push paths, by script or by direct
        /// request.
        /// </summary>
        private readonly PatchInfo _patch;	

        public PushPatchTask(TerminalDetail terminal, PatchInfo patch, int timeOutSec = 0)
            : base(terminal)
        {
            TaskType = TaskType.PushPatch;

            _patch = patch;
            // A zero or negative value keeps the NoResponseMaxTime from the base class; for
            // example, 30 sets it to 30 seconds, while 0 leaves it unchanged.
            if (timeOutSec > 0)
            {
                NoResponseMaxTime = timeOutSec;
            }
        }

        /// <summary>
        /// 取消推送
        /// </summary>
        /// <returns></returns>
        public override async Task Cancel()
        {
            try
            {
                // The status becomes Cancelling before the request is sent. If the send throws,
                // the task stays Cancelling, and TaskReconnect uses that state to run the cancel
                // again.
                TaskStatus = new TaskStatusInfo(TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Cancelling, DetailType.CancelPushPatch);
                StopCheckResponseTime();

                ProgressPercent = 0;

                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Cancelled, DetailType.CancelPushPatch);

                TaskStatus = new TaskStatusInfo(TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Cancelled, DetailType.CancelPushPatch);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Cancel Push Patch Failed:{0}", ex));
            }
            finally
            {
                // This runs even when the cancel fails, so later progress events cannot overwrite
                // the cancelled or cancelling status.
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        /// <summary>
        /// 执行推送补丁任务
        /// </summary>
        /// <returns></returns>
        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                // The handler is subscribed before any request goes out, so progress events that
                // arrive early are not lost.
                RemoteManager.ProcessChanged += OnProcessChanged;

                CheckResponse();

                // Terminals that accept scripts get the patch through RunScriptAsync with named
                // string parameters, including this assembly's version. Other terminals use the
                // direct push request.
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    var parameters = new List<AdditionParameterMessage>
                    {
                        new AdditionParameterMessage {ParameterName = "FileToken", ParameterType = "string", ParameterValue = _patch.FileToken},
                        new AdditionParameterMessage {ParameterName = "PatchName", ParameterType = "string", ParameterValue = _patch.PatchName},
                        new AdditionParameterMessage {ParameterName = "ClientVersion", ParameterType = "string", ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()}
                    };

                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, parameters, RemoteMaintenanceType.PushPatch);
                }

                return await RemoteManager.SendPushPatchRequest(new List<string> { Terminal.Id }, _patch.FileToken, _patch.PatchName);
            }
            catch (Exception ex)
            {
                // On failure the handler and response timer are released and the task is marked
                // Abnormal. The method returns UnknownError instead of throwing.
                RemoteManager.ProcessChanged -= OnProcessChanged;
                StopCheckResponseTime();
                TaskStatus = new TaskStatusInfo(TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Abnormal, DetailType.PushPatch);
                Logger.WriteLineError(string.Format("Execute PushPatchTask error:{0}", ex));
                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 设置执行任务的状态，如果超时时完成，则需要取消任务
        /// </summary>
        protected override void SetTaskStatus()
        {
            try
            {
                // Errors from the base status update are only logged, and the finally block still
                // detaches the handler.
                base.SetTaskStatus();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("PushPatchTask Run TimeOut Failed:{0}", ex));
            }
            finally
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            try
            {
                var result = await base.TaskReconnect();

                if (result == RmTerminalStatus.Success)
                {
                    // A task that was mid-cancel when the connection dropped goes back to
                    // cancelling instead of pushing again.
                    if (TaskStatus?.TaskStatus == Protocol.Infrastructures.TaskStatus.Cancelling)
                    {
                        await Cancel();
                        return result;
                    }

                    // Any other unfinished status, such as Abnormal or Runniing, stops the current
                    // response timer and restarts the push through Excute.
                    if (TaskStatus?.TaskStatus != Protocol.Infrastructures.TaskStatus.Finished && TaskStatus?.TaskStatus != Protocol.Infrastructures.TaskStatus.Cancelled)
                    {
                        StopCheckResponseTime();
                        result = await Excute();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                StopCheckResponseTime();
                TaskStatus = new TaskStatusInfo(TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Abnormal, DetailType.PushPatch);
                Logger.WriteLineError(string.Format("PushPatchTask reconnect error {0}", ex));
                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 处理推送补丁进度改变事件
        /// </summary>
        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            // The manager raises this event for every terminal and task type, so events for other
            // terminals or task types are ignored here.
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType)
            {
                return;
            }

            ProgressPercent = e.Percent;
            // Any status other than Runniing ends tracking: the timer stops and the handler
            // detaches, but the final status is still recorded on the next line.
            if (e.RunTaskStatus != Protocol.Infrastructures.TaskStatus.Runniing)
            {
                StopCheckResponseTime();
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
            TaskStatus = new TaskStatusInfo(e.RunTaskType, e.RunTaskStatus, e.RunDetailType);
        }
    }
}
