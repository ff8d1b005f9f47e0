/*
 * Runs a system-setting action on a remote terminal as a script and turns the XML reply into
 * SystemSettingInfo plus a final task type and detail type. Each Excute runs the version check,
 * then starts the response timer (skipped for Exit). It subscribes to SystemSettingUpdated,
 * publishes a Progressing status and sends the action, argument and ClientVersion. The first
 * result for this terminal detaches the handler and is deserialized. On success, GetDetailType
 * reads the command-result page, and the action then adjusts both the task type and the detail.
 * Cancel, the status override and Excute's failure path also detach the handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    public class ExecuteSystemSettingTask : RmTask
    {
        /// <summary>
        /// Set from any non-empty reply, failed ones included, and not cleared by Excute, so an
        /// empty reply leaves the previous run's value.
        /// </summary>
        public SystemSettingInfo SystemSettingInfo { get; private set; }

        private RemoteControlSettingType _actionType;

        private string _arg;

        public ExecuteSystemSettingTask(TerminalDetail terminal,
            RemoteControlSettingType actionType, string args)
        : base(terminal)
        {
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
                // Cancel publishes no TaskStatus itself. The Canceled value goes to the terminal
                // side, and the handler is detached even when sending fails.
                StopCheckResponseTime();
                
                await RemoteManager.SendCancelRequest(Terminal.Id,
                   TaskType.UpdateSystemSetting, 
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceled, DetailType.UpdateSystemSettingCancel);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format(
                    "Cancel update system setting failed:{0}", ex));
            }
            finally
            {
                // 移除变化监听
                RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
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
                    // Returned before the timer starts or the handler is attached, so nothing
                    // needs undoing.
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
                RemoteManager.SystemSettingUpdated += OnSystemSettingUpdated;
                // 设置任务状态
                TaskStatus = new TaskStatusInfo(TaskType.UpdateSystemSetting,
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing, DetailType.UpdateSystemSetting);
                // Rebuilt on each Excute, so an Update between runs takes effect.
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
                // The returned status only reflects sending the script; the outcome arrives
                // through OnSystemSettingUpdated.
                return await RemoteManager.RunScriptAsync(Terminal.Id,
                    Terminal.MainVersion, paraMessage, RemoteMaintenanceType.ExecuteSystemSetting);
            }
            catch (Exception ex)
            {
                StopCheckResponseTime();
                RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
                Logger.WriteLineError(string.Format(
                        "Send run update system setting command failed:{0}", ex));
                TaskStatus = new TaskStatusInfo(TaskType.UpdateSystemSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    DetailType.UpdateSystemSettingError);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnSystemSettingUpdated(object sender, ApiUpdateArgs e)
        {
            // Only the terminal id is compared, so any system-setting result for this terminal is
            // taken as the answer to the current action.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }

            StopCheckResponseTime();
            // 移除事件
            RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;

            // Parsing happens before the Failed check and is not wrapped in try/catch. A malformed
            // reply, or one with a DOCTYPE (DTD is prohibited), therefore throws out of this
            // handler after it has already been detached.
            if (!string.IsNullOrEmpty(e.ApiContent))
            {
                using (StringReader reader = new StringReader(e.ApiContent))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(SystemSettingInfo));

                    SystemSettingInfo = (SystemSettingInfo)xmlSerializer.Deserialize(xmlReader);
                }
            }

            // 设置任务状态
            if (e.Failed)
            {
                TaskStatus = new TaskStatusInfo(TaskType.UpdateSystemSetting, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    DetailType.UpdateSystemSettingError);
            }
            else
            {
                // Defaults to UpdateSystemSetting; StartTrialAllOption, ApplyLicense and
                // TestDicomServer report under their own task type instead.
                TaskType taskType = TaskType.UpdateSystemSetting;
                // Reads the command-result page of the reply just parsed; the switch below may
                // then override it per action.
                DetailType detailType = GetDetailType();
                // 获得设置信息等
                switch (_actionType)
                {
                    // The detail keeps the page result, e.g. StartTrialAllOptionFaild or Success.
                    case RemoteControlSettingType.StartTrialAllOption:
                        taskType = TaskType.StartTrialAllOption;
                        break;
                    case RemoteControlSettingType.ApplyLicense:
                        taskType = TaskType.ApplyLicense;
                        // Example: an empty page result gives Success. ApplyLicenseResult
                        // "InvalidLicense" then yields InvalidLicense, and any other value yields
                        // ApplyLicenseSuccess. A non-Success page result such as
                        // ReleaseLockWrongPassword is kept.
                        if (detailType == DetailType.Success)
                        {
                            if (!string.IsNullOrEmpty(SystemSettingInfo.ApplyLicenseResult)
                                && SystemSettingInfo.ApplyLicenseResult == "InvalidLicense")
                            {
                                detailType = DetailType.InvalidLicense;
                            }
                            else
                            {
                                detailType = DetailType.ApplyLicenseSuccess;
                            }
                        }

                        break;
                    case RemoteControlSettingType.UpdateAndExit:
                        // IncompleteOperation is kept; every other page result, even
                        // TestDicomServerFailed, is replaced with
                        // UpdateAndExitSystemSettingSuccess.
                        if (detailType != DetailType.IncompleteOperation)
                        {
                            detailType = DetailType.UpdateAndExitSystemSettingSuccess;
                        }
                        
                        break;
                    case RemoteControlSettingType.Get:
                        // TerminalNotStarted is kept; every other page result becomes
                        // GetSystemSettingSuccess.
                        if (detailType != DetailType.TerminalNotStarted)
                        {
                            detailType = DetailType.GetSystemSettingSuccess;
                        }
                        break;
                    case RemoteControlSettingType.TestDicomServer:
                        // The detail stays as the page reported it, for example
                        // TestDicomServerSuccess or TestDicomServerFailed.
                        taskType = TaskType.TestDicomServer;
                        break;
                }
                TaskStatus = new TaskStatusInfo(taskType, Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished,
                    detailType);
            }
        }

        /// <summary>
        /// Uses only the first list page that is a CommandResultPageSettingInfo; with no such page,
        /// or an unlisted Result text, it returns Success. Example: Result "NotStarted" gives
        /// TerminalNotStarted.
        /// </summary>
        private DetailType GetDetailType()
        {
            string result = string.Empty;
            ListPageSettingInfo listPage = SystemSettingInfo.ListPages.FirstOrDefault(p => p is CommandResultPageSettingInfo);
            if (listPage != null)
            {
                result = ((CommandResultPageSettingInfo)listPage).Result;
            }

            switch (result)
            {
                case "ReleaseLockWrongPassword":
                    return DetailType.ReleaseLockWrongPassword;
                case "StartTrialAllOption_FaildMSG":
                    return DetailType.StartTrialAllOptionFaild;
                case "TestDicomServerFailed":
                    return DetailType.TestDicomServerFailed;
                case "TestDicomServerSuccess":
                    return DetailType.TestDicomServerSuccess;
                case "IncompleteOperation":
                    return DetailType.IncompleteOperation;
                case "NotStarted":
                    return DetailType.TerminalNotStarted;
                default:
                    return DetailType.Success;
            }
        }

        /// <summary>
        /// Lets the base class set its status, logs any exception at info level, and always
        /// detaches the result handler.
        /// </summary>
        protected override void SetTaskStatus()
        {
            try
            {
                base.SetTaskStatus();

            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo(string.Format("Task ExecuteSystemSetting TimeOut Failed:{0}", ex));
            }
            finally
            {
                // 移除变化监听
                RemoteManager.SystemSettingUpdated -= OnSystemSettingUpdated;
            }
        }
        
    }
}
