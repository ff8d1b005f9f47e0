/*
 * Asks one terminal for a screenshot by running a remote maintenance script and waits for the
 * image on the remote manager's TerminalScreenShotUpdated event. Excute starts the no-response
 * watchdog and subscribes before sending; the handler, the failure path and the timeout path each
 * unsubscribe, so one matching reply ends the wait. Terminals not valid for the script engine get
 * TerminalVersionNotMatch and no request is sent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class GetScreenshotTask : RmTask
    {
        /// <summary>
        /// Holds the image bytes after a successful reply; null after a reported failure or before
        /// any reply.
        /// </summary>
        public byte[] ScreenShotSource { get; private set; }

        public GetScreenshotTask(TerminalDetail terminal):base(terminal)
        {}

        public async override Task<RmTerminalStatus> Excute()
        {
            try
            {
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    CheckResponse();
                    // Subscribing before the script is sent keeps a fast reply from being missed.
                    RemoteManager.TerminalScreenShotUpdated += OnTerminalScreenShotUpdated;
                    var paraMessage = new List<AdditionParameterMessage>
                    {
                        new AdditionParameterMessage
                        {
                            // Sends this client's executing assembly version as a string
                            // parameter.
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion,
                        paraMessage, RemoteMaintenanceType.GetTerminalScreenShot);
                }
                // Nothing is left running on this path, since the watchdog and the subscription
                // are only set up inside the branch above.
                return RmTerminalStatus.TerminalVersionNotMatch;
            }
            catch (Exception ex)
            {
                // Detached so a later screenshot event does not update a task already marked
                // Failed.
                RemoteManager.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;

                Logger.WriteLineError($"Get terminal screen shot failed:{ex}");
                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetScreenshot,
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    Alsaren.vCloud.Protocol.Infrastructures.DetailType.GetScreenshotError);
                return RmTerminalStatus.UnknownError;
            }
        }

        private void OnTerminalScreenShotUpdated(object sender, UpdateTerminalScreenShotArgs e)
        {
            // Replies for other terminals are ignored and keep the subscription in place.
            if (e.TerminalId != Terminal.Id)
            {
                return;
            }

            // The first matching reply ends the watch and the subscription, so later replies
            // change nothing.
            StopCheckResponseTime();
            RemoteManager.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;
            if (e.Failed)
            {
                ScreenShotSource = null;
                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetScreenshot,
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Failed,
                    Alsaren.vCloud.Protocol.Infrastructures.DetailType.GetScreenshotError);
            }
            else
            {
                // Bytes are stored before the Finished status so StateChanged listeners can read
                // them.
                ScreenShotSource = e.FileData.GetBytes();
                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.GetScreenshot,
                    Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Finished,
                    Alsaren.vCloud.Protocol.Infrastructures.DetailType.GetScreenshotSuccess);
            }
        }

        protected override void SetTaskStatus()
        {
            try
            {
                base.SetTaskStatus();
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Task GetScreenshot TimeOut Failed:{ex}");
            }
            finally
            {
                // Detached after a timeout, so a late screenshot no longer updates this task.
                RemoteManager.TerminalScreenShotUpdated -= OnTerminalScreenShotUpdated;
            }
        }
    }
}
