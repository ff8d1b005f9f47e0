/*
 * Follows the terminal-side preparation of a log archive for a date range, taking progress from
 * the remote manager's ProcessChanged event and keeping the file token the terminal returns. Its
 * progress fills the first half of the overall job, 0 to 0.5, so a following download can fill the
 * rest.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Enum;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AfterSales;
using TaskStatus = Alsaren.vCloud.Protocol.Infrastructures.TaskStatus;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.Task
{
    class GetLogTask : RmTask
    {
        public string FileToken { get; private set; }

        private readonly DateTime _from;
        private readonly DateTime _to;
        private readonly double _minProcess = 0;
        private readonly double _maxProcess = 0.5;

        public GetLogTask(TerminalDetail terminal, DateTime from, DateTime to) : base(terminal)
        {
            TaskType = Protocol.Infrastructures.TaskType.GetLog;
            _from = from.Date;
            var offset = TimeSpan.FromDays(1);
            // Moves the end to midnight after its day so the whole last day is included, e.g. an
            // end at 15:30 becomes 00:00 of the next day; on the last representable day adding a
            // day would throw, so the date is kept.
            _to = to.Date < DateTime.MaxValue - offset ? to.Date + offset : to.Date;
        }

        public override async System.Threading.Tasks.Task Cancel()
        {
            try
            {
                ProgressPercent = 0;
                await RemoteManager.SendCancelRequest(Terminal.Id, Protocol.Infrastructures.TaskType.GetLog,
                    Protocol.Infrastructures.TaskStatus.Canceled, Protocol.Infrastructures.DetailType.GetLogCancel);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Cancel get log task failed:{ex}");
            }
            finally
            {
                // Detached on every path, so progress events after a cancel are not applied.
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }
        }

        public override async Task<RmTerminalStatus> TaskReconnect()
        {
            // Repeats Excute and sends no connect request of its own; GetFileTask sends it before
            // calling this.
            return await Excute();
        }

        void OnProcessChanged(object sender, ProcessChangedArgs e)
        {
            // Events for other terminals or task types are ignored.
            if (e.TerminalId != Terminal.Id || e.RunTaskType != TaskType)
            {
                return;
            }

            // Percent 0.6 gives 0 + 0.5 × 0.6 = 0.3.
            ProgressPercent = _minProcess + (_maxProcess - _minProcess) * e.Percent;
            if (e.RunTaskStatus != Alsaren.vCloud.Protocol.Infrastructures.TaskStatus.Progressing)
            {
                // Any status other than Progressing is final, so the handler detaches itself.
                RemoteManager.ProcessChanged -= OnProcessChanged;
            }

            // An empty token keeps the one taken from an earlier event.
            if (!string.IsNullOrEmpty(e.FileToken))
            {
                FileToken = e.FileToken;
            }

            // Set last so that StateChanged listeners read the progress and token already updated.
            TaskStatus = new TaskStatusInfo(e.RunTaskType, e.RunTaskStatus, e.RunDetailType);
        }
    }
}
