/*
 * Runs one printer-setting action on a remote terminal as a script and turns the terminal's reply
 * into task status and result data. Update must run before Excute: it fixes the action, builds the
 * parameter list and picks the detail type that every status from this task carries. Excute checks
 * the terminal version and starts the response timer. It then subscribes to the result event, and
 * also to the progress event for driver installs and uninstalled-printer queries, before sending
 * the script. The result handler keeps the raw reply or deserializes it into PrinterSettingInfo,
 * publishes Finished or Failed, and detaches both handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecutePrinterSettingTask : RmTask
    {
        /// <summary>
        /// Filled only from a non-empty reply that is neither failed nor a DeletePrinter reply;
        /// cleared to null at the start of each Excute.
        /// </summary>
        public PrinterSettingInfo PrinterSettingInfo { get; private set; }

        /// <summary>
        /// Holds the raw reply text for failed results and DeletePrinter results; reset to an empty
        /// string by each Excute.
        /// </summary>
        public string TaskDetailResult { get; private set; }

        /// <summary>
        /// Set only by Update. Its name is sent as the ActionType parameter and is also compared
        /// with each incoming result, so results for other actions on the same terminal are
        /// ignored.
        /// </summary>
        private RemoteControlSettingType _actionType;

        private List<AdditionParameterMessage> _parameterMessages;

        private DetailType _detailType;

        public ExecutePrinterSettingTask(TerminalDetail terminal)
            : base(terminal)
        {
            // Sets the inherited no-response limit for this task to 25.
            NoResponseMaxTime = 25;
        }

        /// <summary>
        /// Calling Update again replaces the whole parameter list. The order is ActionType,
        /// ClientVersion (this assembly's version), then the caller's args, which are enumerated
        /// once here. A null args makes AddRange throw.
        /// </summary>
        public void Update(RemoteControlSettingType actionType,
            IEnumerable<AdditionParameterMessage> args)
        {
            _actionType = actionType;
            _parameterMessages = new List<AdditionParameterMessage>
            {
                new AdditionParameterMessage
                {
                    ParameterName  = "ActionType",
                    ParameterType  = "string",
                    ParameterValue = _actionType.ToString()
                },
                 new AdditionParameterMessage
                {
                    ParameterName  = "ClientVersion",
                    ParameterType  = "string",
                    ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                },
            };
            _parameterMessages.AddRange(args);

            // Computed once per Update so Cancel, Excute and both handlers report the same detail
            // type.
            _detailType = GetDetailType(_actionType);
        }

        /// <summary>
        /// Publishes Canceling, stops the response timer and resets progress to 0 before awaiting
        /// the remote request. The Canceled value is sent to the terminal side rather than set
        /// here. The handlers are detached here only when that request throws.
        /// </summary>
        public async override System.Threading.Tasks.Task Cancel()
        {
            try
            {
                // 设置任务状态
                TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceling, _detailType);
                StopCheckResponseTime();
                ProgressPercent = 0;
                // 设置异常处理取消状态
                await RemoteManager.SendCancelRequest(Terminal.Id,
                    TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceled, _detailType);
            }
            catch (Exception ex)
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError(string.Format(
                        "Cancel update printer setting failed:{0}", ex));
            }
        }

        // 执行任务
        public async override System.Threading.Tasks.Task<RmTerminalStatus> Excute()
        {
            // Results from an earlier run are cleared first, so even a version mismatch returns
            // with no stale data.
            try
            {
                TaskDetailResult = string.Empty;
                // 清空所有缓存
                PrinterSettingInfo = null;
                ProgressPercent = 0;
                // 只有V5以上才能使用新老兼容的ScriptEngine
                if (!Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    return RmTerminalStatus.TerminalVersionNotMatch;
                }

                // 发送命令之前检测终端反馈时间
                // 退出不用关心
                if (_actionType != RemoteControlSettingType.Exit)
                {
                    // 检测响应时间
                    CheckResponse();
                }

                // Only these two actions subscribe to progress messages; all others rely on the
                // result event alone.
                if (_actionType == RemoteControlSettingType.InstallPrinterDrive ||
                    _actionType == RemoteControlSettingType.GetUninstalledPrinters)
                {
                    // 监听进度变化
                    RemoteManager.ProcessChanged += OnProcessChanged;

                }
                // 监听设备状态变化
                RemoteManager.RemoteMaintenanceResultUpdated += OnRemoteMaintenanceResultUpdated;
                // 设置任务状态
                TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing, _detailType);
                // The returned status only reflects sending the script; the outcome arrives later
                // through OnRemoteMaintenanceResultUpdated.
                return await RemoteManager.RunScriptAsync(Terminal.Id,
                    Terminal.MainVersion, _parameterMessages, RemoteMaintenanceType.ExecutePrinterSetting);
            }
            catch (Exception ex)
            {
                // Undoes whatever Excute reached before the exception, then reports Failed and
                // UnknownError.
                StopCheckResponseTime();
                RemoteManager.ProcessChanged -= OnProcessChanged;
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError(string.Format(
                        "Send execute printer setting command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, _detailType);
                return RmTerminalStatus.UnknownError;
            }
        }

      

        /// <summary>
        /// 设置GetInstalledPrinters/PrintTestPage的结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRemoteMaintenanceResultUpdated(object sender, RemoteMaintenanceResultUpdateArgs e)
        {
            // Results are raised for every terminal and action; this task handles one only when
            // both the terminal id and the action name match.
            try
            {
                if (e.TerminalId != Terminal.Id
                    || e.RemoteMaintenanceActionType != _actionType.ToString())
                {
                    return;
                }

                StopCheckResponseTime();

                // With an empty reply neither result field is set, but the status is still chosen
                // from e.Failed below.
                if (!string.IsNullOrEmpty(e.ResultContent))
                {
                    if (e.Failed || e.RemoteMaintenanceActionType == RemoteControlSettingType.DeletePrinter.ToString()) //这里要扩展未来的返回信息格式
                    {
                        TaskDetailResult = e.ResultContent;
                    }
                    else
                    {
                        // DTD processing is prohibited, so a reply with a DOCTYPE throws; the
                        // catch logs it and marks the task Failed.
                        using (StringReader reader = new StringReader(e.ResultContent))
                        using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PrinterSettingInfo));

                            PrinterSettingInfo = (PrinterSettingInfo)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }

                // 设置任务状态
                if (e.Failed)
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, _detailType);
                }
                else
                {
                    TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished, _detailType);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(
                        "Handle RemoteMaintenanceResultUpdated error: {0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed, _detailType);
            }
            finally
            {
                // Both subscriptions are removed on every exit from this handler, including when
                // parsing fails.
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        /// <summary>
        /// Exit and any other action without its own case fall back to UpdatePrinterSetting; for
        /// example, GetInstalledPrinters maps to GetPrinters.
        /// </summary>
        private DetailType GetDetailType(RemoteControlSettingType remoteControlSettingType)
        {
            switch (remoteControlSettingType)
            {
                case RemoteControlSettingType.GetInstalledPrinters:
                    return DetailType.GetPrinters;
                case RemoteControlSettingType.PrintTestPage:
                    return DetailType.PrintTestPage;
                case RemoteControlSettingType.UpdatePrinterConfiguration:
                    return DetailType.UpdatePrinterConfiguration;
                case RemoteControlSettingType.GetUninstalledPrinters:
                    return DetailType.GetUninstalledPrinters;
                case RemoteControlSettingType.InstallPrinterDrive:
                    return DetailType.InstallPrinterDrive;
                case RemoteControlSettingType.DeletePrinter:
                    return DetailType.DeletePrinter;
                default:
                    return DetailType.UpdatePrinterSetting;
            }
        }

        /// <summary>
        /// 下载补丁进度变化的通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            // Only progress messages for this terminal tagged with TaskType.PushPatch are used.
            if (e.TerminalId != Terminal.Id
               || e.RunTaskType != TaskType.PushPatch)
            {
                return;
            }

            // Stopping and restarting the check gives the terminal a new no-response window after
            // each progress message.
            StopCheckResponseTime();
            // 检查终端是否有继续返回进度信息
            CheckResponse();
            ProgressPercent = e.Percent;
            // 设置任务状态
            if (e.RunTaskStatus != Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing)
            {
                // When the terminal reports any status other than Progressing, progress tracking
                // ends; the result subscription stays attached.
                StopCheckResponseTime();
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
            // Uses this task's own type with the status the terminal reported; for example,
            // Progressing at 40 percent keeps the task Progressing.
            TaskStatus = new TaskStatusInfo(TaskType.UpdatePrinterSetting, e.RunTaskStatus, _detailType);
        }
    }
}
