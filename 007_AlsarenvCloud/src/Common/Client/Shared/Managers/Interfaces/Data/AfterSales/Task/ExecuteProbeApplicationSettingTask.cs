/*
 * Reads or updates the probe and application settings of a remote terminal by sending a script,
 * and publishes the outcome through TaskStatus and ProbeApplicationSettingInfo. The action and
 * argument string come from the constructor and can be replaced with Update before another Excute.
 * Excute checks the terminal version and starts the response timer except for Exit. It then
 * subscribes to ProbeApplicationSettingUpdated, marks the task Progressing and sends the script.
 * The matching result detaches the subscription and sets Finished or Failed; Cancel, the status
 * override and Excute's failure path also detach it.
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
    public class ExecuteProbeApplicationSettingTask : RmTask
    {
        /// <summary>
        /// Set only after a successful Get; every matching result first resets it to null.
        /// </summary>
        public ProbeApplicationSettingInfo ProbeApplicationSettingInfo { get; private set; }

        private RemoteControlSettingType _actionType;

        /// <summary>
        /// Sent unchanged as the Args parameter.
        /// </summary>
        private string _arg;

        public ExecuteProbeApplicationSettingTask(TerminalDetail terminal,
            RemoteControlSettingType actionType, string args)
        : base(terminal)
        {
            // Shares Update so construction and later reuse set the same two fields.
            Update(actionType, args);

        }

        public void Update(RemoteControlSettingType actionType, string args)
        {
            _actionType = actionType;
            _arg = args;
        }

        public async override System.Threading.Tasks.Task Cancel()
        {
            try
            {
                // Cancel publishes no TaskStatus itself. It stops the timer, sends Canceled with
                // the cancel detail type to the terminal side, and detaches the result handler
                // even when sending fails.
                StopCheckResponseTime();
                await RemoteManager.SendCancelRequest(Terminal.Id,
                   TaskType.UpdateProbeApplicationSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceled, DetailType.UpdateProbeApplicationSettingCancel);

            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(
                    "Cancel update probe and application failed:{0}", ex));
            }
            finally
            {
                // 移除变化监听
                RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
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
                    // Returned before any subscription or status change, so this path needs no
                    // cleanup.
                    return RmTerminalStatus.TerminalVersionNotMatch;
                }

                // 发送命令之前检测终端反馈时间
                // 退出不用关心
                if (_actionType != RemoteControlSettingType.Exit)
                {
                    // 检测响应时间
                    CheckResponse();
                }
                // 监听设备状态变化
                RemoteManager.ProbeApplicationSettingUpdated += OnProbeApplicationSettingUpdated;
                // 设置任务状态
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplicationSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing,
                    DetailType.UpdateProbeApplicationSetting);
                // Rebuilt on each Excute, so an Update between runs takes effect; ClientVersion is
                // this assembly's version.
                List<AdditionParameterMessage> paraMessage = new List<AdditionParameterMessage>
                {
                    new AdditionParameterMessage
                    {
                        ParameterName  = "ActionType",
                        ParameterType  = "string",
                        ParameterValue = _actionType.ToString()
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

                // The returned status only reflects sending the script; the outcome arrives later
                // through OnProbeApplicationSettingUpdated.
                return await RemoteManager.RunScriptAsync(Terminal.Id,
                    Terminal.MainVersion, paraMessage, RemoteMaintenanceType.ExecuteProbeApplicationSetting);
            }
            catch (Exception ex)
            {
                // Reverts the timer and subscription before reporting the error detail.
                StopCheckResponseTime();
                RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
                Logger.WriteLineError(string.Format(
                        "Send run update probe and application command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplicationSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    DetailType.UpdateProbeApplicationSettingError);
                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// Lets the base class set its status, logs any exception from it instead of rethrowing,
        /// and always detaches the result handler afterwards.
        /// </summary>
        protected override void SetTaskStatus()
        {
            try
            {
                base.SetTaskStatus();

            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo(string.Format("Task ExecuteProbeApplication TimeOut Failed:{0}", ex));
            }
            finally
            {
                // 移除变化监听
                RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
            }
        }

        private void OnProbeApplicationSettingUpdated(object sender, ProbeApplicationSettingUpdateArgs e)
        {
            // Only the terminal id is compared, so any settings result for this terminal completes
            // the task, whatever action it answers.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }

            StopCheckResponseTime();
            // 移除事件
            RemoteManager.ProbeApplicationSettingUpdated -= OnProbeApplicationSettingUpdated;
            ProbeApplicationSettingInfo = null;

            // 设置任务状态
            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplicationSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    DetailType.UpdateProbeApplicationSettingError);
            }
            else
            {
                // Success is kept for actions without a case below, such as Exit; UpdateAndExit
                // and Get get their own success details.
                DetailType detailType = DetailType.Success;
                // 获得设置信息等
                switch (_actionType)
                {
                    case RemoteControlSettingType.UpdateAndExit:
                        detailType = DetailType.UpdateAndExitProbeApplicationSettingSuccess;
                        break;
                    case RemoteControlSettingType.Get:
                        // Only Get copies the settings from the event; other actions leave
                        // ProbeApplicationSettingInfo null.
                        this.ProbeApplicationSettingInfo = e.ProbeApplicationSettingInfo;
                        detailType = DetailType.GetProbeApplicationSettingSuccess;
                        break;
                }
                TaskStatus = new TaskStatusInfo(TaskType.UpdateProbeApplicationSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished,
                    detailType);
            }
        }

    }
}
