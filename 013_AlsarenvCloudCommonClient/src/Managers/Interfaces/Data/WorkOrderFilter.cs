/*
 * Filter settings for searching work orders. It combines the StartTime and EndTime range from
 * AssignedTerminalsFilter with lists of accepted states and sources and text for the patient name,
 * identity card and source name. The SetDefaults override sets a range from today to thirty days
 * ahead and fills both lists with every enum value, then calls the base version.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    internal class WorkOrderFilter
        : AssignedTerminalsFilter,
        IWorkOrderFilter
    {
        readonly List<WorkOrderState> _workOrderStates;

        readonly List<WorkOrderSource> _workOrderSources;

        public IList<WorkOrderState> WorkOrderStates { get => _workOrderStates; }

        public IList<WorkOrderSource> WorkOrderSources { get => _workOrderSources; }

        public string PatientName { get; set; }

        public string PatientIdentityCardId { get; set; }

        public string SourceName { get; set; }

        public WorkOrderFilter()
        {
            _workOrderStates = new List<WorkOrderState>();

            _workOrderSources = new List<WorkOrderSource>();
        }

        /// <summary>
        /// Both lists are appended to, not cleared, so each call adds every enum value again.
        /// </summary>
        protected override void SetDefaults()
        {
            var today = DateTime.Today;
            // The range runs from midnight today to 23:59:59 thirty days later; for example, on
            // the 1st of a 31-day month it ends at 23:59:59 on the 31st.
            this.StartTime = new DateTime(today.Year, today.Month, today.Day, 00, 00, 00);
            var end = new DateTime(today.Year, today.Month, today.Day, 23, 59, 59);
            this.EndTime = end.AddDays(30);

            // Each name is parsed back to its value, so by default every declared member of
            // WorkOrderState and WorkOrderSource is accepted.
            var states = Enum.GetNames(typeof(WorkOrderState));
            foreach (var state in states)
            {
                _workOrderStates.Add((WorkOrderState)Enum.Parse(typeof(WorkOrderState), state));
            }

            var sources = Enum.GetNames(typeof(WorkOrderSource));
            foreach (var source in sources)
            {
                _workOrderSources.Add((WorkOrderSource)Enum.Parse(typeof(WorkOrderSource), source));
            }

            // The base defaults run after this class has set its own range and lists.
            base.SetDefaults();
        }
    }
}
