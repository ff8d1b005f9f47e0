/*
 * Requests a screenshot from a terminal and stores the returned image bytes. Excute starts the
 * response check, subscribes to RemoteManager.TerminalScreenShotUpdated and sends a script that
 * carries only the client version. The reply handler for this terminal stops the check and
 * detaches. It then either sets ScreenShotSource with a Completed status or clears it with a
 * Failed status. The SetTaskStatus override also detaches the handler.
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
    public class GetScreenshotTask : RmTask
    {
        /// <summary>
        /// Null until a successful reply arrives; a failed reply sets it back to null.
        /// </summary>
        public byte[] ScreenShotSource { get; private set; }
        public GetScreenshotTask(TerminalDetail terminal) : base(terminal)
        {
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    CheckResponse();
                    // Subscribed before the script is sent, so a reply that arrives while
                    // RunScriptAsync is awaited is still handled.
                    RemoteManager.TerminalScreenShotUpdated += OnTerminalScreenShotUpdated;
                    var messages = new List<AdditionParameterMessage>()
                    {
                        new AdditionParameterMessage()
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, messages,
                        RemoteMaintenanceType.GetScreenShot);
                }
                // Terminals that fail the script-engine check get this result without any
                // subscription.
                return RmTerminalStatus.TerminalVersionNotMatch;
            }
            catch (Exception ex)
            {
                // Undoes the subscription after a send failure and reports Failed with
                // GetScreenShotError.
                RemoteManager.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;
                Logger.WriteLineError($"Get terminal screen shot failed:{ex}");
                TaskStatus = new TaskStatusInfo(TaskType.GetScreenShot, RmTaskStatus.Failed, DetailType.GetScreenShotError);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnTerminalScreenShotUpdated(object sender, UpdateTerminalScreenShotArgs e)
        {
            // The event serves all terminals. Replies for other terminal ids are ignored and leave
            // the handler attached.
            if (e.TerminalId == Terminal.Id)
            {
                StopCheckResponseTime();
                RemoteManager.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;
                if (e.Failed)
                {
                    ScreenShotSource = null;
                    TaskStatus = new TaskStatusInfo(TaskType.GetScreenShot, RmTaskStatus.Failed,
                        DetailType.GetScreenShotError);
                }
                else
                {
                    // The image bytes are taken from the reply's FileData.
                    ScreenShotSource = e.FileData.GetBytes();
                    TaskStatus = new TaskStatusInfo(TaskType.GetScreenShot, RmTaskStatus.Completed,
                        DetailType.GetScreenShotSuccess);
                }
            }
        }

        protected override void SetTaskStatus()
        {
            try
            {
                // An exception from the base status update is logged, not rethrown, and the
                // finally block detaches the handler so no later reply can change the status.
                base.SetTaskStatus();
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Task GetScreenshot TimeOut Failed:{ex}");
            }
            finally
            {
                RemoteManager.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;
            }
        }
    }
}
