/*
 * Sends an ExecuteProbeApplication script with a fixed path and argument string to a remote
 * terminal, and publishes the outcome through TaskStatus and ProbeApplicationInfo. Excute checks
 * the terminal version, starts the response timer, subscribes to ProbeApplicationUpdated and sends
 * Path, Args and ClientVersion. The first result for this terminal detaches the handler and sets
 * Finished or Failed. Cancel, the status override and Excute's failure path also detach it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecuteProbeApplicationTask : RmTask
    {
        /// <summary>
        /// Set only from a successful result and never cleared, so it keeps the last success across
        /// runs.
        /// </summary>
        public ProbeApplicationInfo ProbeApplicationInfo { get; private set; }

        /// <summary>
        /// Path and argument are fixed at construction; running another command needs a new task.
        /// </summary>
        private readonly string _path;
        private readonly string _arg;
        public ExecuteProbeApplicationTask(TerminalDetail terminal,
            string path, string arg)
        : base(terminal)
        {
            _path = path;
            _arg = arg;
        }

        public async override System.Threading.Tasks.Task Cancel()
        {
            try
            {
                StopCheckResponseTime();
                // Cancel publishes no TaskStatus itself. The Canceled value and cancel detail go
                // to the terminal side, and the handler is detached even when sending fails.
                await RemoteManager.SendCancelRequest(Terminal.Id,
                    TaskType.UpdateProbeApplication, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceled, DetailType.UpdateProbeApplicationCancel);

            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(
                        "Cancel execute probe application task failed:{0}", ex));

            }
            finally
            {
                // 移除变化监听
                RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
            }
        }

        // 执行任务
        public async override System.Threading.Tasks.Task<RmTerminalStatus> Excute()
        {
            try
            {
                // 只有V5以上才能使用新老兼容的ScriptEngine
                if (!Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    // Returned before the timer starts or any handler is attached, so nothing
                    // needs undoing.
                    return RmTerminalStatus.TerminalVersionNotMatch;
                }
                // 发送命令之前检测终端反馈时间
                CheckResponse();
                // 监听设备状态变化
                RemoteManager.ProbeApplicationUpdated += OnProbeApplicationUpdated;

                // Parameter order is Path, Args, ClientVersion; _path and _arg are sent as given.
                List<AdditionParameterMessage> paraMessage = new List<AdditionParameterMessage>
                {
                    new AdditionParameterMessage
                    {
                        ParameterName  = "Path",
                        ParameterType  = "string",
                        ParameterValue = _path
                    },
                    new AdditionParameterMessage
                    {
                        ParameterName  = "Args",
                        ParameterType  = "string",
                        ParameterValue = _arg
                    },
                     new AdditionParameterMessage
                {
                    ParameterName  = "ClientVersion",
                    ParameterType  = "string",
                    ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                },
                };

                // The returned status only reflects sending. Unlike the settings tasks, no
                // Progressing status is published before this call, so TaskStatus keeps its
                // earlier value until a result or error arrives.
                return await RemoteManager.RunScriptAsync(Terminal.Id,
                    Terminal.MainVersion, paraMessage, RemoteMaintenanceType.ExecuteProbeApplication);
            }
            catch (Exception ex)
            {
                // Reverts the timer and subscription, then reports Failed with the error detail.
                StopCheckResponseTime();
                RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
                Logger.WriteLineError(string.Format(
                        "Send run update probe and application command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplication, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    DetailType.UpdateProbeApplicationError);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnProbeApplicationUpdated(object sender, ProbeApplicationUpdateArgs e)
        {
            // Only the terminal id is compared; any probe application result for this terminal
            // completes the task.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }
            StopCheckResponseTime();
            // 移除事件
            RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
            // 设置任务状态
            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplication, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    DetailType.UpdateProbeApplicationError);
            }
            else
            {
                // Copied only on success; a failed result leaves the previous value in place.
                ProbeApplicationInfo = e.ProbeApplicationInfo;
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplication, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished,
                    DetailType.Success);
            }
        }

        /// <summary>
        /// Lets the base class set its status, logs any exception as an error, and always detaches
        /// the result handler.
        /// </summary>
        protected override void SetTaskStatus()
        {
            try
            {
                base.SetTaskStatus();

            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Task ExecuteProbeApplication TimeOut Failed:{0}", ex));
            }
            finally
            {
                // 移除变化监听
                RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
            }
        }
    }
}
