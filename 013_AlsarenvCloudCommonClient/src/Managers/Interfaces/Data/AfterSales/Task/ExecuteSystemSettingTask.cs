/*
 * Sends a system-setting command of a chosen action type to a terminal and turns the terminal's
 * reply into a completed or failed status. The constructor sets the action and arguments through
 * Update. Excute subscribes to RemoteManager.SystemSettingUpdated, marks the task Running and
 * sends the script. The reply handler deserializes the XML settings, derives a detail type from
 * the first command-result page with GetDetailType, and then adjusts the task type and detail for
 * the action. The catch block, Cancel, the handler and the SetTaskStatus override each detach the
 * handler.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using RmTaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    public class ExecuteSystemSettingTask : RmTask
    {
        private RemoteControlSettingType _actionType;
        private string _arg;
        /// <summary>
        /// Holds the last deserialized reply. It is replaced only when a reply carries non-empty
        /// content, and it is read by GetDetailType and by the ApplyLicense branch.
        /// </summary>
        public SystemSettingInfo SystemSettingInfo { get; private set; }

        public ExecuteSystemSettingTask(TerminalDetail terminal, RemoteControlSettingType actionType,string args) : base(terminal)
        {
            Update(actionType,args);
        }
        /// <summary>
        /// Replaces the action and arguments; the values set here are the ones the next Excute
        /// sends.
        /// </summary>
        public void Update(RemoteControlSettingType actionType, string args)
        {
            _actionType = actionType;
            _arg = args;
        }
        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                StopCheckResponseTime();
                // The cancel request uses the SystemSetting task type. Failures are only logged,
                // and the finally block detaches the handler in every case.
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.SystemSetting, RmTaskStatus.Cancel, DetailType.ExecuteSystemSettingError);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel update system setting failed:{ex}");
            }
            finally
            {
                RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
            }

        }
        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    if (_actionType != RemoteControlSettingType.Exit)//Exit不check response会出问题
                    {
                        CheckResponse();
                    }
                    // Subscribed before the script is sent, so a reply that arrives during the
                    // await of RunScriptAsync is still handled.
                    RemoteManager.SystemSettingUpdated += OnSystemSettingUpdated;
                    // The Running status is set before sending, so observers see the task as
                    // accepted even while the send is in flight.
                    TaskStatus = new TaskStatusInfo(TaskType.SystemSetting, RmTaskStatus.Running,
                        DetailType.ExecuteSystemSettingAccept);
                    var messages = new List<AdditionParameterMessage>()
                    {
                        new AdditionParameterMessage()
                        {
                            // Parameters: the action type's enum name as text, the free-form
                            // arguments and this client assembly's version.
                            ParameterName = "ActionType",
                            ParameterType = "string",
                            ParameterValue = _actionType.ToString()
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
                        RemoteMaintenanceType.ExecuteSystemSetting);
                }

                // Terminals that fail the script-engine check get this result with no subscription
                // and no status change.
                return RmTerminalStatus.TerminalVersionNotMatch;
            }
            catch (Exception ex)
            {
                // Undoes the response check and the subscription after a send failure, then
                // reports Failed with ExecuteErrorSystemSetting.
                StopCheckResponseTime();
                RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
                Logger.WriteLineError($"Send run update system setting command failed:{ex}");
                TaskStatus = new TaskStatusInfo(TaskType.SystemSetting, RmTaskStatus.Failed,
                    DetailType.ExecuteErrorSystemSetting);
                return RmTerminalStatus.UnknownError;
            }
        }
        private void OnSystemSettingUpdated(object sender, ApiUpdateArgs e)
        {
            // Replies for other terminals are ignored and keep the handler attached.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }

            StopCheckResponseTime();
            RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
            // The reply content is XML for SystemSettingInfo. Empty content leaves the previous
            // value in place. Deserialization runs before the Failed check, so SystemSettingInfo
            // is updated even for a failed reply.
            if (!string.IsNullOrEmpty(e.ApiContent))
            {
                using (var reader = new StringReader(e.ApiContent))
                {
                    var xmldes = new XmlSerializer(typeof(SystemSettingInfo));
                    SystemSettingInfo = (SystemSettingInfo)xmldes.Deserialize(reader);
                }
            }
            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.SystemSetting, RmTaskStatus.Failed,
                    DetailType.ExecuteErrorSystemSetting);
                return;
            }
            // Defaults are task type SystemSetting and the detail read from the command-result
            // page. The switch below overrides one or both for certain actions, and actions not
            // listed keep both defaults.
            var type = TaskType.SystemSetting;
            var result = GetDetailType();
            switch (_actionType)
            {
                case RemoteControlSettingType.StartTrialAllOption:
                    type = TaskType.TryAllOption;
                    break;
                case RemoteControlSettingType.ApplyLicense:
                    type = TaskType.ApplyLicense;
                    // For a license, only a Normal detail is refined. The text "InvalidLicense" in
                    // ApplyLicenseResult gives the invalid result, and any other value, including
                    // none, gives the success result.
                    if (result == DetailType.Normal)
                    {
                        if (!string.IsNullOrEmpty(SystemSettingInfo.ApplyLicenseResult) &&
                            SystemSettingInfo.ApplyLicenseResult == "InvalidLicense")
                        {
                            result = DetailType.ApplyLicenseInvalidSystemDateResult;
                        }
                        else
                        {
                            result= DetailType.ApplyLicenseSuccessSystemDateResult;
                        }
                    }
                    break;
                case RemoteControlSettingType.UpdateAndExit:
                    // Every detail except UploadFailed becomes UpdateAndExitResult. For example,
                    // TestDicomServerSuccess read from the page would still be reported as
                    // UpdateAndExitResult here.
                    if (result != DetailType.UploadFailed)
                    {
                        result = DetailType.UpdateAndExitResult;
                    }
                    break;
                case RemoteControlSettingType.Get:
                    // Likewise, anything other than NotGetSetting is reported as
                    // CompleteGetSetting.
                    if (result!=DetailType.NotGetSetting)
                    {
                        result = DetailType.CompleteGetSetting;
                    }
                    break;
                case RemoteControlSettingType.TestDicomServer:
                    type = TaskType.TestDicomServer;
                    break;
            }
            TaskStatus = new TaskStatusInfo(type, RmTaskStatus.Completed, result);
        }

        private DetailType GetDetailType()
        {
            // Only the first CommandResultPageSettingInfo in the page list is read. With no such
            // page the text stays empty and falls to the default case.
            var pages = SystemSettingInfo.ListPages;
            var mainControlText = string.Empty;
            var result = pages.FirstOrDefault(p => p is CommandResultPageSettingInfo);
            if (result != null)
            {
                mainControlText = ((CommandResultPageSettingInfo)result).Result;
            }
            // Known result texts map to specific detail types. Any other text, including empty,
            // counts as Normal.
            switch (mainControlText)
            {
                case "ReleaseLockWrongPassword":
                    return DetailType.ReleaseLockWrongPassword;
                case "StartTrialAllOption_FaildMSG":
                    return DetailType.TryAllOptionFailed;
                case "TestDicomServerFailed":
                    return DetailType.TestDicomServerFailed;
                case "TestDicomServerSuccess":
                    return DetailType.TestDicomServerSuccess;
                case "IncompleteOperation":
                    return DetailType.UploadFailed;
                case "NotStarted":
                    return DetailType.NotGetSetting;
                default:
                    return DetailType.Normal;
            }
        }

        protected override void SetTaskStatus()
        {
            try
            {
                // An exception from the base status update is logged, not rethrown, and the
                // finally block detaches the reply handler whatever happens.
                base.SetTaskStatus();
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Task ExecuteSystemSetting TimeOut Failed:{ex}");
            }
            finally
            {
                RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
            }
        }
    }
}
