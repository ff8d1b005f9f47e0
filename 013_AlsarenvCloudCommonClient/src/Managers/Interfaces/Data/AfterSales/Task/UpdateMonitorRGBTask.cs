/*
 * Reads or sets a terminal's monitor RGB values through a script-engine maintenance run. UpdateRGB
 * must be called first; it stores the three channel values, the action type and the matching
 * detail type. Excute then marks the task running, subscribes to RemoteMaintenanceResultUpdated,
 * starts the watchdog and sends the script. The result handler stops the watchdog, parses any
 * returned XML into MonitorRGBInfo and sets a final Finished or Abnormal status, while terminals
 * that cannot run the script engine are refused with no change of state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    using System.Threading.Tasks;

    /// <summary>
    /// 升级终端监视器屏幕参数任务
    /// </summary>
    public class UpdateMonitorRGBTask : RmTask
    {
        /// <summary>
        /// 屏幕参数
        /// </summary>
        public MonitorRGBInfo MonitorRGBInfo { get; private set; }

        /// <summary>
        /// 升级动作类型
        /// </summary>
        private RemoteControlSettingType _actionType;
        /// <summary>
        /// 红色参数
        /// </summary>
        private double _red;
        /// <summary>
        /// 绿色参数
        /// </summary>
        private double _green;
        /// <summary>
        /// 蓝色参数
        /// </summary>
        private double _blue;
        /// <summary>
        /// 任务细节
        /// </summary>
        private DetailType _detailType;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="terminal"></param>
        public UpdateMonitorRGBTask(TerminalDetail terminal) : base(terminal)
        {
            // The limit of 90 ticks gives the script run 90 seconds without a status change before
            // the base timeout handling disconnects.
            NoResponseMaxTime = 90;
        }

        /// <summary>
        /// 设置要更新的数据
        /// </summary>
        public void UpdateRGB(double red, double green, double blue, RemoteControlSettingType actionType)
        {
            // Excute reads these fields, so calling it without UpdateRGB sends the default action
            // type and zero for every channel.
            _actionType = actionType;
            _red = red;
            _blue = blue;
            _green = green;

            // The detail type is fixed here, so the final status reports a get or an update
            // according to the action chosen in this call.
            _detailType = GetDetailType(_actionType);
        }

        /// <summary>
        /// 取消更新屏幕参数
        /// </summary>
        /// <returns></returns>
        public override async Task Cancel()
        {
            try
            {
                StopCheckResponseTime();
                // Cancel leaves TaskStatus unchanged; on failure the catch detaches the result
                // handler and logs.
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.UpdateMonitorRGB, Protocol.Infrastructures.TaskStatus.Cancelled, DetailType.UpdateMonitorRBG);
                
            }
            catch (Exception ex)
            {
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError(string.Format("Cancel update monitor rgb failed:{0}", ex));
            }
        }

        /// <summary>
        /// 更新屏幕参数任务主函数
        /// </summary>
        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    // Set before sending, which raises StateChanged and resets the counter. This
                    // running status always carries the update detail, while the final status uses
                    // _detailType.
                    TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Protocol.Infrastructures.TaskStatus.Runniing, DetailType.UpdateMonitorRBG);

                    // Every value is sent as a string: the channels through double.ToString() with
                    // no format argument, plus the client's assembly version.
                    var parameters = new List<AdditionParameterMessage>
                    {
                        new AdditionParameterMessage {ParameterName = "ActionType", ParameterType = "string", ParameterValue = _actionType.ToString()},
                        new AdditionParameterMessage {ParameterName = "Red", ParameterType = "string", ParameterValue = _red.ToString()},
                        new AdditionParameterMessage {ParameterName = "Green", ParameterType = "string", ParameterValue = _green.ToString()},
                        new AdditionParameterMessage {ParameterName = "Blue", ParameterType = "string", ParameterValue = _blue.ToString()},
                        new AdditionParameterMessage {ParameterName = "ClientVersion", ParameterType = "string", ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()}
                    };

                    // Subscribed before the watchdog starts and the script is sent, so a result
                    // that arrives while RunScriptAsync is still being awaited is handled.
                    RemoteManager.RemoteMaintenanceResultUpdated += OnRemoteMaintenanceResultUpdated;
                    CheckResponse();

                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, parameters, RemoteMaintenanceType.UpdateMonitorRGB);
                }

                // Other terminals get TerminalVersionNotMatch; no status, subscription or watchdog
                // is started.
                return RmTerminalStatus.TerminalVersionNotMatch;
            }
            catch (Exception ex)
            {
                // A failed send removes the watchdog and the handler set up earlier and marks the
                // task Abnormal.
                StopCheckResponseTime();
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError(string.Format("Send run update monitor rgb command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Protocol.Infrastructures.TaskStatus.Abnormal, DetailType.UpdateMonitorRBG);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnRemoteMaintenanceResultUpdated(object sender, RemoteMaintenanceResultUpdateArgs e)
        {
            try
            {
                // The event is shared by all terminals; only results for this task's terminal are
                // used.
                if (e.TerminalId != Terminal.Id)
                {
                    return;
                }
                // Cleared first, so an empty or unreadable result leaves MonitorRGBInfo null
                // rather than holding an earlier value.
                MonitorRGBInfo = null;

                StopCheckResponseTime();

                // The content is XML in the MonitorRGBInfo shape. A document that does not match
                // makes XmlSerializer throw, and the catch logs it without setting a final status.
                if (!string.IsNullOrEmpty(e.ResultContent))
                {
                    using (var sr = new StringReader(e.ResultContent))
                    {
                        var xmlSerializer = new XmlSerializer(typeof(MonitorRGBInfo));
                        MonitorRGBInfo = (MonitorRGBInfo)xmlSerializer.Deserialize(sr);
                    }
                }

                // Failed alone chooses Abnormal or Finished, whether or not any content was
                // parsed; _detailType tells listeners whether the run was a get or an update.
                if (e.Failed)
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Protocol.Infrastructures.TaskStatus.Abnormal, _detailType);
                }
                else
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Protocol.Infrastructures.TaskStatus.Finished, _detailType);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Handle RemoteMaintenanceResultUpdated error: {0}", ex));
            }
            finally
            {
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
            }
        }

        private DetailType GetDetailType(RemoteControlSettingType remoteControlSettingType)
        {
            // Only GetMonitorRGB maps to the get detail; every other action type, including an
            // undefined value, is treated as an update.
            if (remoteControlSettingType == RemoteControlSettingType.GetMonitorRGB)
            {
                return DetailType.GetMonitorRBG;
            }

            return DetailType.UpdateMonitorRBG;
        }
    }
}
