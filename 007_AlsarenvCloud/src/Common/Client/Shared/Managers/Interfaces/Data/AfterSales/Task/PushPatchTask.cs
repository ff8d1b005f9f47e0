/*
 * Pushes a patch, given by file token and patch name, to one terminal and follows its progress
 * through the remote manager's ProcessChanged events. Terminals valid for the script engine get
 * the push as a remote maintenance script carrying token, name and client version; others get a
 * plain push request. The no-response watchdog runs from Excute until a non-Progressing event, a
 * failure or Cancel stops it. Reconnect completes a cancel in progress, sends an unfinished push
 * again, and leaves a finished or cancelled one alone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    public class PushPatchTask : RmTask
    {
        private readonly PatchInfo _patch;

        public PushPatchTask(TerminalDetail terminal, PatchInfo patch, int timeOutSec = 0) : base(terminal)
        {
            TaskType = Alsaren.vCloud.Protocol.Infrastructures.TaskType.PushPatch;
            _patch = patch;
            // A positive timeout replaces the base default of 20 seconds; zero or less keeps it.
            if (timeOutSec > 0)
            {
                NoResponseMaxTime = timeOutSec;
            }
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                // Canceling is published before the request so a reconnect in the meantime
                // completes the cancel rather than sending the push again.
                TaskStatus=new TaskStatusInfo(Protocol.Infrastructures.TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Canceling, Protocol.Infrastructures.DetailType.PushPatchCancel);
                StopCheckResponseTime();
                ProgressPercent = 0;
                await RemoteManager.SendCancelRequest(Terminal.Id, Protocol.Infrastructures.TaskType.PushPatch,
                    Protocol.Infrastructures.TaskStatus.Canceled, Protocol.Infrastructures.DetailType.PushPatchCancel);
                // Reached only if the cancel request did not throw; on an error the status stays
                // Canceling and the error is logged.
                TaskStatus=new TaskStatusInfo(Protocol.Infrastructures.TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Canceled, Protocol.Infrastructures.DetailType.PushPatchCancel);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel Push Patch Failed:{ex}");
            }
            finally
            {
                // Detached on every path, so progress events after a cancel are not applied.
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        public async override Task<RmTerminalStatus> Excute()
        {
            try
            {
                // Subscribed before the request so early progress is caught; the catch removes it
                // again if sending fails.
                RemoteManager.ProcessChanged += OnProcessChanged;
                CheckResponse();
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    var paraMessage = new List<AdditionParameterMessage>
                    {
                        new AdditionParameterMessage {ParameterName = "FileToken", ParameterType = "string", ParameterValue = _patch.FileToken},
                        new AdditionParameterMessage {ParameterName = "PatchName", ParameterType = "string", ParameterValue = _patch.PatchName},
                        new AdditionParameterMessage
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion,paraMessage, RemoteMaintenanceType.PushPatch);
                }
                // Sends a one-terminal list; the status it returns goes straight to the caller.
                return await RemoteManager.SendPushPatchRequest(new List<string> { Terminal.Id }, _patch.FileToken, _patch.PatchName);
            }
            catch (Exception ex)
            {
                // On failure the subscription and the watchdog are both ended before Failed is
                // published.
                RemoteManager.ProcessChanged -= OnProcessChanged;
                StopCheckResponseTime();

                TaskStatus = new TaskStatusInfo(Alsaren.vCloud.Protocol.Infrastructures.TaskType.PushPatch, Protocol.Infrastructures.TaskStatus.Failed, Protocol.Infrastructures.DetailType.PushPatchError);
                Logger.WriteLineError($"Execute PushPatchTask error:{ex}");
                return RmTerminalStatus.UnknownError;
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
                Logger.WriteLineError($"PushPatchTask Run TimeOut Failed:{ex}");
            }
            finally
            {
                // After a timeout the handler is detached, so late progress no longer changes this
                // task.
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }


        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            try
            {
                // The base call sends a connect request; the push is only resumed when it returns
                // Success.
                var status = await base.TaskReconnect();
                if (status == RmTerminalStatus.Success)
                {
                    // Null-conditional access lets a task that never had a status go on and send
                    // the push again.
                    if (TaskStatus?.TaskStatus == Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Canceling)
                    {
                        await Cancel();
                        return status;
                    }

                    if (TaskStatus?.TaskStatus != Protocol.Infrastructures.TaskStatus.Finished &&
                        TaskStatus?.TaskStatus != Protocol.Infrastructures.TaskStatus.Canceled)
                    {
                        // Stops the old no-response watch; Excute starts it again from zero before it sends the push.
                        StopCheckResponseTime();
                        status = await Excute();
                    }
                }

                return status;
            }
            catch (Exception ex)
            {
                StopCheckResponseTime();
                TaskStatus=new TaskStatusInfo(Protocol.Infrastructures.TaskType.PushPatch,Protocol.Infrastructures.TaskStatus.Failed,Protocol.Infrastructures.DetailType.PushPatchError);
                Logger.WriteLineError($"PushPatchTask reconnect error {ex}");
                return RmTerminalStatus.UnknownError;
            }
        }

        void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType)
            {
                return;
            }

            // Unlike the log tasks, the terminal's percent is used unscaled.
            ProgressPercent = e.Percent;
            // Any status other than Progressing is final, so the watchdog stops and the handler
            // detaches itself.
            if (e.RunTaskStatus != Protocol.Infrastructures.TaskStatus.Progressing)
            {
                StopCheckResponseTime();
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }

            // Set last; the StateChanged it raises also resets the no-response counter.
            TaskStatus = new TaskStatusInfo(e.RunTaskType, e.RunTaskStatus, e.RunDetailType);

        }
    }


}
