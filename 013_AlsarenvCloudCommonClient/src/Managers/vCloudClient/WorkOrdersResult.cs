/*
 * Pairs a sequence of work orders with a last update time as a get-only result object; the
 * constructor stores the sequence reference exactly as given.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    // Inside the namespace block: the namespace Managers.WorkOrder would hide the type otherwise.
    using WorkOrder = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder;

    public class WorkOrdersResult
    {
        public IEnumerable<WorkOrder> WorkOrders { get; }

        public DateTime LastUpdateDateTime { get; }

        /// <summary>
        /// Both values are fixed here; WorkOrderSystem passes times that it has already converted
        /// to local time.
        /// </summary>
        public WorkOrdersResult(IEnumerable<WorkOrder> workOrders, DateTime lastUpdateDateTime)
        {
            WorkOrders = workOrders;
            LastUpdateDateTime = lastUpdateDateTime;
        }
    }
}
