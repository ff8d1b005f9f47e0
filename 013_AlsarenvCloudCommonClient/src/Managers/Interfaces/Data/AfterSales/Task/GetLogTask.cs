/*
 * Asks a terminal to collect its logs for a date range and follows the terminal's progress reports
 * until a file token arrives. Excute subscribes to RemoteManager.ProcessChanged. It then sends a
 * script with begin and end times to terminals valid for script-engine maintenance, and calls
 * SendGetLogRequest for any other terminal. OnProcessChanged maps the reported percent into the 0
 * to 0.5 band, keeps the file token and mirrors the reported status. GetFileTask reads FileToken
 * once Completed is reported.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using RmTaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Task
{
    internal class GetLogTask:RmTask
    {
        /// <summary>
        /// This stage fills only the lower half of progress; the download stage fills the rest.
        /// </summary>
        private readonly double _minProcess = 0;
        private readonly double _maxProcess = 0.5;
        private readonly DateTime _from;
        private readonly DateTime _to;

        public string FileToken { get; private set; }

        public GetLogTask(TerminalDetail terminal, DateTime from, DateTime to) : base(terminal)
        {
            TaskType = TaskType.UploadLog;
            // Both bounds are truncated to midnight. The end is pushed to the following midnight
            // so the whole last day is included: any time on day N becomes 00:00 of day N+1. If
            // adding a day would pass DateTime.MaxValue, the end stays at midnight of its own day.
            _from = from.Date;
            var offsetTime = TimeSpan.FromDays(1);
            _to = (to.Date < DateTime.MaxValue - offsetTime) ? to.Date + offsetTime : to.Date;
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                ProgressPercent = 0;
                // The cancel request is sent under UploadLog with ExecutingCancel. Failures are
                // logged, and the finally block detaches the progress handler in every case.
                await RemoteManager.SendCancelRequest(Terminal.Id, TaskType.UploadLog, RmTaskStatus.Cancel, DetailType.ExecutingCancel);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel get log task failed:{ex}");
            }
            finally
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        public override async Task<RmTerminalStatus> Excute()
        {
            try
            {
                // Subscribed before either request path, so progress from the script and from the
                // direct request both arrive through OnProcessChanged.
                RemoteManager.ProcessChanged += OnProcessChanged;
                if (Terminal.IsValidForScriptEngineRemoteMaintain())
                {
                    var messages = new List<AdditionParameterMessage>()
                    {
                        new AdditionParameterMessage()
                        {
                            // Times are sent as text in year/month/day order with a 24-hour clock.
                            ParameterName = "BeginTime",
                            ParameterType = "string",
                            ParameterValue = _from.ToString("yyyy/MM/dd HH:mm:ss")
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "EndTime",
                            ParameterType = "string",
                            ParameterValue = _to.ToString("yyyy/MM/dd HH:mm:ss")
                        },
                        new AdditionParameterMessage()
                        {
                            ParameterName = "ClientVersion",
                            ParameterType = "string",
                            ParameterValue = Assembly.GetExecutingAssembly().GetName().Version.ToString()
                        }
                    };
                    return await RemoteManager.RunScriptAsync(Terminal.Id, Terminal.MainVersion, messages,
                        RemoteMaintenanceType.GetLog);
                }
                return await RemoteManager.SendGetLogRequest(Terminal.Id, _from, _to);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Send get log request failed:{ex}");
                // A send failure detaches the handler, so no progress from this attempt is
                // tracked.
                RemoteManager.ProcessChanged -= OnProcessChanged;
                return RmTerminalStatus.UnknownError;
            }
        }

        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            // Reconnecting repeats the whole request, including the subscription.
            return await Excute(); 
        }

        private void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            // Only updates for this terminal and this task type are handled.
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType)
            {
                return;
            }
            // A reported fraction of 0.6 gives 0 + 0.5 × 0.6 = 0.3. The larger of this and the
            // current value is kept, so progress never decreases.
            var p = _minProcess + (_maxProcess - _minProcess) * e.Percent;
            ProgressPercent = p > ProgressPercent ? p : ProgressPercent;
            //已收到取消或错误回复结果，不再监听进度
            if (e.RunTaskStatus!= RmTaskStatus.Running)
            {
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
            // An empty token in a later update does not clear a token already received.
            if (!String.IsNullOrEmpty(e.FileToken))
            {
                FileToken = e.FileToken;
                Logger.WriteLineInfo($"OnProcessChanged FileToken:{e.FileToken}");
            }
            // The status is copied as reported, including its task type and detail.
            TaskStatus = new TaskStatusInfo(e.RunTaskType, e.RunTaskStatus, e.RunDetailType);
        }
    }
}
