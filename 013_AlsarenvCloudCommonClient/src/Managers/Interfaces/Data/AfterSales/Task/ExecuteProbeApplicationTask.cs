/*
 * Runs a probe-application script on a terminal and waits for the terminal's reply through the
 * RemoteManager.ProbeApplicationUpdated event. Excute subscribes the handler before sending the
 * script, so a reply that arrives while RunScriptAsync is still awaited is caught. The handler,
 * the catch block, Cancel and the SetTaskStatus override each detach it again. Terminals that fail
 * the script-engine check get TerminalVersionNotMatch without any subscription. A matching reply
 * either stores the returned ProbeApplicationInfo and completes the task or marks it Failed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using RmTaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecuteProbeApplicationTask : RmTask
    {
        private readonly string _path;
        private readonly string _arg;
        /// <summary>
        /// Set only by a successful reply for this terminal. On failure it keeps its previous
        /// value, which is null at first.
        /// </summary>
        public ProbeApplicationInfo ProbeApplicationInfo { get; private set; }
        public ExecuteProbeApplicationTask(TerminalDetail terminal, string path, string arg) : base(terminal)
        {
            _path = path;
            _arg = arg;
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                StopCheckResponseTime();
                // The cancel request is sent under the UpdateProbeApplication task type. Any
                // exception is logged and swallowed, and the finally block detaches the handler
                // even then.
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.UpdateProbeApplication, RmTaskStatus.Cancel, DetailType.ExecuteProbeApplicationError);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel execute probe application task failed:{ex}");
            }
            finally
            {
                RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
            }
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    // Started before the script is sent. The reply handler and the catch block
                    // both stop it again.
                    CheckResponse();
                    RemoteManager.ProbeApplicationUpdated += OnProbeApplicationUpdated;
                    // Three string parameters are sent: the path, its arguments and this client
                    // assembly's version.
                    var messages = new List<AdditionParameterMessage>()
                    {
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Path",
                            ParameterType = "string",
                            ParameterValue = _path
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Args",
                            ParameterType = "string",
                            ParameterValue = _arg
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, messages,
                        RemoteMaintenanceType.ExecuteProbeApplication);
                }

                // Reached only when the terminal fails the script-engine check, in which case
                // nothing was subscribed or started.
                return RmTerminalStatus.TerminalVersionNotMatch;
            }
            catch (Exception ex)
            {
                // Undoes the check and the subscription made above, so a send failure leaves no
                // handler listening. The task is then marked Failed with ServerError.
                StopCheckResponseTime();
                RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
                Logger.WriteLineError($"Send run update probe and application command failed:{ex}");
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplication, RmTaskStatus.Failed,
                    DetailType.ServerError);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnProbeApplicationUpdated(object sender, ProbeApplicationUpdateArgs e)
        {
            // The event serves all terminals. Replies for other terminal ids are ignored and leave
            // the handler attached.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }

            StopCheckResponseTime();
            // Detached on the first matching reply, so only one reply is handled per Excute.
            RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;

            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplication, RmTaskStatus.Failed,
                    DetailType.ServerError);
                return;
            }

            ProbeApplicationInfo = e.ProbeApplicationInfo;

            TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplication, RmTaskStatus.Completed, DetailType.Normal);
        }

        protected override void SetTaskStatus()
        {
            try
            {
                // Any exception from the base status update is logged instead of rethrown. The
                // finally block always detaches the handler, so no later reply can overwrite the
                // status set here.
                base.SetTaskStatus();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Task ExecuteProbeApplication TimeOut Failed:{ex}");
            }
            finally
            {
                RemoteManager.ProbeApplicationUpdated -= OnProbeApplicationUpdated;
            }
        }
    }
}
