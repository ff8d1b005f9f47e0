/*
 * Reads or applies probe and application settings on a terminal through the script engine. The
 * constructor stores the action and argument through Update, and Update can replace them before
 * another run. Excute subscribes the result handler, sets Running and sends three string
 * parameters. The first ProbeApplicationSettingUpdated event for this terminal ends the task: the
 * handler detaches, clears the previous info and records failure or success with a detail type
 * that depends on the action. Cancel, SetTaskStatus and the failure path of Excute also detach the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecuteProbeApplicationSettingTask : RmTask
    {
        /// <summary>
        /// Filled only by a successful GetProbeApplicationSetting result. Reset to null on each
        /// matching event.
        /// </summary>
        public ProbeApplicationSettingInfo ProbeApplicationSettingInfo { get; private set; }

        private RemoteControlSettingType _actionType;
        private string _arg;

        public ExecuteProbeApplicationSettingTask(TerminalDetail terminal, RemoteControlSettingType actionType,
            string args) : base(terminal)
        {
            Update(actionType, args);
        }

        public void Update(RemoteControlSettingType actionType, string args)
        {
            _actionType = actionType;
            _arg = args;
        }


        /// <summary>
        /// Stops the timer before sending the cancel request, and removes the handler in finally,
        /// even when the send throws.
        /// </summary>
        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                StopCheckResponseTime();
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.ApplicationScript, Protocol.Infrastructures.TaskStatus.Canceled,
                    DetailType.UpdateProbeAndApplicationCanceled);
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Cancel update probe and application failed:{exception}");
            }
            finally
            {
                RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
            }
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    // The Exit action starts no response timer.
                    if (_actionType != RemoteControlSettingType.Exit)
                        CheckResponse();
                    // The subscription is made before the script is sent, so an early reply is not
                    // missed.
                    RemoteManager.ProbeApplicationSettingUpdated += OnProbeApplicationSettingUpdated;
                    TaskStatus = new TaskStatusInfo(TaskType.ApplicationScript, Protocol.Infrastructures.TaskStatus.Running,
                        DetailType.BeginToUpdateProbeAndApplication);
                    var parameterMessages = new List<AdditionParameterMessage>
                    {
                        new AdditionParameterMessage
                        {
                            ParameterName = "ActionType",
                            ParameterType = "string",
                            ParameterValue = _actionType.ToString()
                        },
                        new AdditionParameterMessage
                        {
                            ParameterName = "Args",
                            ParameterType = "string",
                            ParameterValue = _arg
                        },
                        new AdditionParameterMessage
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version
                                .ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, parameterMessages,
                        RemoteMaintenanceType.ProbeApplication);
                }
                else
                {
                    // Terminals that fail the script-engine check get this status without any
                    // request being sent and without a subscription.
                    return RmTerminalStatus.TerminalVersionNotMatch;
                }
            }
            catch (Exception exception)
            {
                StopCheckResponseTime();
                RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
                Logger.WriteLineError($"Send run update probe and application command failed:{exception}");
                TaskStatus = new TaskStatusInfo(TaskType.ApplicationScript, Protocol.Infrastructures.TaskStatus.Faild,
                    DetailType.UpdateProbeAndApplicationFailed);
                return RmTerminalStatus.UnknownError;
            }
        }

        protected override void SetTaskStatus()
        {
            try
            {
                base.SetTaskStatus();
            }
            catch (Exception e)
            {
                // Timeout errors are logged at info level, and the handler is removed either way.
                Logger.WriteLineInfo($"Task ExecuteProbeApplication TimeOut Failed:{e}");
            }
            finally
            {
                RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
            }
        }

        private void OnProbeApplicationSettingUpdated(object sender, ProbeApplicationSettingUpdateArgs e)
        {
            // Events for other terminals are ignored, and the handler stays attached.
            if (e.TerminalId != Terminal.Id)
                return;
            StopCheckResponseTime();
            RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
            // Cleared before the failure check, so a failed result leaves it null.
            ProbeApplicationSettingInfo = null;
            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.ApplicationScript, Protocol.Infrastructures.TaskStatus.Faild,
                    DetailType.UpdateProbeAndApplicationFailed);
                return;
            }

            var detailType = DetailType.Null;
            // Actions other than these two report Success with DetailType.Null.
            switch (_actionType)
            {
                case RemoteControlSettingType.GetProbeApplicationSetting:
                    ProbeApplicationSettingInfo = e.ProbeApplicationSettingInfo;
                    detailType = DetailType.GetProbeApplicationSetting;
                    break;
                case RemoteControlSettingType.UpdateAndExit:
                    detailType = DetailType.NullUpdateProbeAndApplication;
                    break;
            }

            TaskStatus = new TaskStatusInfo(TaskType.ApplicationScript, Protocol.Infrastructures.TaskStatus.Success, detailType);
        }
    }
}
