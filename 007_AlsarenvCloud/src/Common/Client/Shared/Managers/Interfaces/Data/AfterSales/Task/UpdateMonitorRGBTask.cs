/*
 * Reads or sets a terminal's monitor RGB through the script engine and parses the XML result into
 * MonitorRGBInfo. UpdateRGB stores the channel values and the action before Excute sends them;
 * without that call each channel is sent as 0. Excute marks the task progressing, subscribes to
 * RemoteMaintenanceResultUpdated, starts the response check and runs the script. The result
 * handler stops the check, deserializes the content, and sets a finished or failed status with the
 * detail chosen by GetDetailType. It detaches itself in its finally block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Log;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    /// <summary>
    /// 远程更新屏幕RGB任务
    /// </summary>
    public class UpdateMonitorRGBTask : RmTask
    {
        /// <summary>
        /// 设置的方式
        /// </summary>
        private RemoteControlSettingType _actionType;

        /// <summary>
        /// 红色值
        /// </summary>
        private double _red;

        /// <summary>
        /// 绿色值
        /// </summary>
        private double _green;

        /// <summary>
        /// 蓝色值
        /// </summary>
        private double _blue;

        /// <summary>
        /// 详细状态
        /// </summary>
        private DetailType _detailType;

        /// <summary>
        /// 屏幕RGB信息
        /// </summary>
        public MonitorRGBInfo MonitorRGBInfo { get; private set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="terminal">数据模型</param>
        public UpdateMonitorRGBTask(TerminalDetail terminal)
            : base(terminal)
        {
            // The base no-response limit is raised to 90 for this task before any check starts.
            NoResponseMaxTime = 90;
        }

        /// <summary>
        /// 设置屏幕RGB
        /// </summary>
        /// <param name="red">红色</param>
        /// <param name="green">绿色</param>
        /// <param name="blue">蓝色</param>
        /// <param name="actionType">设置方式</param>
        public void UpdateRGB(double red, double green, double blue, RemoteControlSettingType actionType)
        {
            // Values are only stored here; nothing is sent until Excute.
            _actionType = actionType;
            _red = red;
            _green = green;
            _blue = blue;
            // The detail is fixed now and used for the final status. The Progressing and failure
            // statuses set in Excute always use UpdateMonitorRGB. With actionType GetMonitorRGB,
            // the finished status carries GetMonitorRGB.
            _detailType = GetDetailType(_actionType);
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <returns>task线程</returns>
        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                // The response check stops before the cancel request is sent.
                StopCheckResponseTime();
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.UpdateMonitorRGB, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceled, DetailType.UpdateMonitorRGB);
            }
            catch (Exception ex)
            {
                // The handler is detached here only when sending the cancel request throws, and
                // the exception is logged, not rethrown.
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError(string.Format("Cancel update monitor rgb failed:{0}", ex));
            }
        }

        /// <summary>
        /// 执行任务
        /// </summary>
        /// <returns>执行任务返回的状态</returns>
        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                // Other terminals get TerminalVersionNotMatch, with no status change, subscription
                // or response check.
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing, DetailType.UpdateMonitorRGB);
                    // Channels are sent as strings from double.ToString(), which formats with the
                    // current culture.
                    var paraMessage = new List<AdditionParameterMessage>()
                    {
                        new AdditionParameterMessage()
                        {
                            ParameterName = "ActionType",
                            ParameterType = "string",
                            ParameterValue = _actionType.ToString()
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Red",
                            ParameterType = "string",
                            ParameterValue = _red.ToString()
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Green",
                            ParameterType = "string",
                            ParameterValue = _green.ToString()
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "Blue",
                            ParameterType = "string",
                            ParameterValue = _blue.ToString()
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    // Subscribing and starting the check before the script runs lets a result that
                    // arrives during the await reach the handler.
                    RemoteManager.RemoteMaintenanceResultUpdated += OnRemoteMaintenanceResultUpdated;
                    CheckResponse();
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, paraMessage, RemoteMaintenanceType.UpdateMonitorRGB);
                }
                else
                {
                    return RmTerminalStatus.TerminalVersionNotMatch;
                }
            }
            catch (Exception ex)
            {
                // A failed send reverses the subscription and the check and marks the task failed.
                StopCheckResponseTime();
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError(string.Format("Send run update monitor rgb command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, DetailType.UpdateMonitorRGB);
                return RmTerminalStatus.UnknownError;
            }
        }

        /// <summary>
        /// 更新事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">内容</param>
        private void OnRemoteMaintenanceResultUpdated(object sender, RemoteMaintenanceResultUpdateArgs e)
        {
            try
            {
                if (e.TerminalId != Terminal.Id)
                {
                    return;
                }

                // MonitorRGBInfo is cleared first, so an empty result leaves it null instead of
                // holding an earlier reading, even when the task finishes.
                this.MonitorRGBInfo = null;
                StopCheckResponseTime();
                if (!string.IsNullOrEmpty(e.ResultContent))
                {
                    using (var stringReader = new StringReader(e.ResultContent))
                    {
                        var serializer = new XmlSerializer(typeof(MonitorRGBInfo));
                        this.MonitorRGBInfo = (MonitorRGBInfo)serializer.Deserialize(stringReader);
                    }
                }

                // Only e.Failed decides the status; the parsed content does not.
                if (e.Failed)
                {
                    // The task type reported here is UpdateMonitorRGB, as in Excute and Cancel.
                    TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, _detailType);
                }
                else
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UpdateMonitorRGB, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished, _detailType);
                }
            }
            catch (Exception ex)
            {
                // Malformed XML is logged here. TaskStatus keeps its earlier value, and the
                // response check has already stopped.
                Logger.WriteLineError($"Handle RemoteMaintenanceResultUpdated error: {ex}");
            }
            finally
            {
                // The finally block detaches the handler on every exit from this method.
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
            }
        }

        /// <summary>
        /// 获取详细状态类型的方法
        /// </summary>
        /// <param name="remoteControlSettingType">远控设置类型</param>
        /// <returns>详细状态类型</returns>
        private DetailType GetDetailType(RemoteControlSettingType remoteControlSettingType)
        {
            // Only GetMonitorRGB maps to its own detail; every other action type reports
            // UpdateMonitorRGB.
            if (remoteControlSettingType == RemoteControlSettingType.GetMonitorRGB)
            {
                return DetailType.GetMonitorRGB;
            }
            else
            {
                return DetailType.UpdateMonitorRGB;
            }
        }
    }
}
