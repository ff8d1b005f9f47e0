/*
 * Runs a printer setting action on a terminal through the script engine and keeps the result.
 * Update stores the action, builds the parameter list and picks the DetailType used in every
 * status, and Excute sends that list, so Update comes first. Excute subscribes the result handler,
 * plus a progress handler for driver installs and uninstalled-printer lists, then runs the
 * PrintSetting script. A terminal that fails the check gets TerminalVersionNotMatch and nothing is
 * sent. The result handler keeps only events that match both the terminal and the action name. It
 * stores raw text or a deserialized PrinterSettingInfo, sets Success or Failed, and detaches both
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecutePrinterSettingTask : RmTask
    {
        /// <summary>
        /// Set only for successful results that have content and are not DeletePrinter. Reset to
        /// null at the start of each Excute.
        /// </summary>
        public PrinterSettingInfo PrinterSettingInfo { get; private set; }
        /// <summary>
        /// Holds the raw result text for failed results and for DeletePrinter. Cleared at the start
        /// of each Excute.
        /// </summary>
        public string TaskDetailResult { get; private set; }

        /// <summary>
        /// Compared with e.RemoteMaintenanceActionType through its ToString name.
        /// </summary>
        private RemoteControlSettingType _actionType;
        private List<AdditionParameterMessage> _parameterMessages;
        private DetailType _detailType;

        public ExecutePrinterSettingTask(TerminalDetail terminal) : base(terminal)
        {
            // Overrides the base no-response limit for this task.
            NoResponseMaxTime = 25;
        }

        public void Update(RemoteControlSettingType actionType, IEnumerable<AdditionParameterMessage> args)
        {
            _actionType = actionType;

            // ActionType and ClientVersion always come first, and the caller's arguments are
            // appended after them in their own order.
            _parameterMessages = new List<AdditionParameterMessage>
            {
                new AdditionParameterMessage
                {
                    ParameterName = "ActionType",
                    ParameterType = "string",
                    ParameterValue = _actionType.ToString()
                },
                new AdditionParameterMessage
                {
                    ParameterName = "ClientVersion",
                    ParameterType = "string",
                    ParameterValue = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()
                }
            };
            _parameterMessages.AddRange(args);
            // Fixed here, so every status the task reports carries the detail type of the current
            // action.
            _detailType = GetDetailType(actionType);
        }

        /// <summary>
        /// Sets Canceling and resets progress to 0 before sending. The handlers are removed only if
        /// sending throws; after a successful send they stay attached.
        /// </summary>
        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Canceling, _detailType);
                StopCheckResponseTime();
                ProgressPercent = 0;
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Canceled,
                    _detailType);
            }
            catch (Exception exception)
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError($"Cancel update printer setting failed:{exception}");
            }
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                // Earlier outputs are cleared so a rerun task shows nothing stale before its new
                // result arrives.
                TaskDetailResult = string.Empty;
                PrinterSettingInfo = null;
                ProgressPercent = 0;
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    // The Exit action starts no response timer.
                    if (_actionType != RemoteControlSettingType.Exit)
                        CheckResponse();
                    // Only these two actions listen for progress events.
                    if (_actionType == RemoteControlSettingType.InstallPrinterDrive ||
                        _actionType == RemoteControlSettingType.GetUninstalledPrinters)
                        RemoteManager.ProcessChanged += OnProcessChanged;
                    RemoteManager.RemoteMaintenanceResultUpdated += OnRemoteMaintenanceResultUpdated;
                    TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Running, _detailType);
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, _parameterMessages,
                        RemoteMaintenanceType.PrintSetting);
                }
                else
                {
                    return RmTerminalStatus.TerminalVersionNotMatch;
                }
            }
            catch (Exception exception)
            {
                StopCheckResponseTime();
                RemoteManager.ProcessChanged -= OnProcessChanged;
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                Logger.WriteLineError($"Send execute printer setting command failed:{exception}");
                TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Faild, _detailType);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnRemoteMaintenanceResultUpdated(object sender, RemoteMaintenanceResultUpdateArgs e)
        {
            try
            {
                // Matching on the action name means a result for another action on the same
                // terminal is ignored and the handler stays attached.
                if (e.TerminalId != Terminal.Id || e.RemoteMaintenanceActionType != _actionType.ToString())
                    return;
                StopCheckResponseTime();
                // Empty content leaves both outputs at the values Excute reset them to.
                if (!string.IsNullOrEmpty(e.ResultContent))
                {
                    if (e.Failed ||
                        e.RemoteMaintenanceActionType == RemoteControlSettingType.DeletePrinter.ToString())
                        TaskDetailResult = e.ResultContent;
                    else
                        using (var sr = new StringReader(e.ResultContent))
                        {
                            var xmlSerializer = new XmlSerializer(typeof(PrinterSettingInfo));
                            PrinterSettingInfo = (PrinterSettingInfo) xmlSerializer.Deserialize(sr);
                        }
                }

                if (e.Failed)
                    TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Faild, _detailType);
                else
                    TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Success, _detailType);
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Handle RemoteMaintenanceResultUpdated error: {exception}");
                TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, Protocol.Infrastructures.TaskStatus.Faild, _detailType);
            }
            finally
            {
                // Both handlers are always removed, even if deserialization throws. The status
                // is then set to failed.
                RemoteManager.RemoteMaintenanceResultUpdated -= OnRemoteMaintenanceResultUpdated;
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        /// <summary>
        /// Actions not listed here, such as Exit, map to NoMatchingTaskDetailType.
        /// </summary>
        private DetailType GetDetailType(RemoteControlSettingType remoteControlSettingType)
        {
            switch (remoteControlSettingType)
            {
                case RemoteControlSettingType.GetInstalledPrinters:
                    return DetailType.GetInstalledPrinters;
                case RemoteControlSettingType.PrintTestPage:
                    return DetailType.PrintTestPage;
                case RemoteControlSettingType.UpdatePrinterConfiguration:
                    return DetailType.UpdatePrinterConfiguration;
                case RemoteControlSettingType.GetUninstalledPrinters:
                    return DetailType.GetUninstalledPrinters;
                case RemoteControlSettingType.InstallPrinterDrive:
                    return DetailType.InstallPrinter;
                case RemoteControlSettingType.DeletePrinter:
                    return DetailType.DeletePrinter;
                default:
                    return DetailType.NoMatchingTaskDetailType;
            }
        }


        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            // Only progress events tagged TaskType.Upgrade for this terminal are used.
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType.Upgrade)
                return;
            StopCheckResponseTime();
            // Restarting the timer on each update measures the timeout from the last progress
            // message, not from the start.
            CheckResponse();
            ProgressPercent = e.Percent;
            // Example: Running at 40 sets the progress to 40 and keeps listening. Success at 100
            // stops the timer, detaches the handler and reports Success.
            if (e.RunTaskStatus != Protocol.Infrastructures.TaskStatus.Running)
            {
                StopCheckResponseTime();
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }

            TaskStatus = new TaskStatusInfo(TaskType.SetPrinterConfig, e.RunTaskStatus, _detailType);
        }
    }
}
