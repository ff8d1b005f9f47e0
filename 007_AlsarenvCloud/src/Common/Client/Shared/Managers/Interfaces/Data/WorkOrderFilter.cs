/*
 * Filters work orders. It extends the assigned-terminals filter with lists of wanted states and
 * sources, plus patient name, identity card id and source name. Its defaults cover today through
 * thirty days ahead and select every state and every source.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    internal class WorkOrderFilter : AssignedTerminalsFilter, IWorkOrderFilter
    {
        private readonly List<WorkOrderState> _workOrderStates;
        private readonly List<WorkOrderSource> _workOrderSources;
        public IList<WorkOrderState> WorkOrderStates => _workOrderStates;

        public IList<WorkOrderSource> WorkOrderSources => _workOrderSources;

        public string PatientName { get; set; }

        public string PatientIdentityCardId { get; set; }

        public string SourceName { get; set; }

        public WorkOrderFilter()
        {
            _workOrderStates = new List<WorkOrderState>();
            _workOrderSources = new List<WorkOrderSource>();
        }

        /// <summary>
        /// Fills its own defaults first, then delegates to base.SetDefaults. StartTime is today at
        /// 00:00:00 and EndTime is today at 23:59:59 moved 30 days on, so the range spans 31
        /// calendar days.
        /// </summary>
        protected override void SetDefaults()
        {
            var now = System.DateTime.Today;
            StartTime = new System.DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            EndTime = new System.DateTime(now.Year, now.Month, now.Day, 23, 59, 59).AddDays(30);

            // Each enum name is parsed back to its value and appended. The lists are not cleared
            // first, so a second call adds each value again.
            foreach (string field in Enum.GetNames(typeof(WorkOrderState)))
            {
                _workOrderStates.Add((WorkOrderState) Enum.Parse(typeof(WorkOrderState), field));
            }

            foreach (string field in Enum.GetNames(typeof(WorkOrderSource)))
            {
                _workOrderSources.Add((WorkOrderSource)Enum.Parse(typeof(WorkOrderSource), field));
            }

            base.SetDefaults();
        }
    }
}
