/*
 * Internal client-side work order manager. It exposes a filter, a read-only list of loaded orders
 * and a settable selection, and raises an event when a new order is created. Its calls fetch the
 * latest orders, load more orders, and create, update or delete an order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    internal interface IWorkOrderManager : IClientManager
    {
        event EventHandler<WorkOrder> NewWorkOrderCreated;
        IWorkOrderFilter WorkOrderFilter { get; }
        IReadOnlyList<WorkOrder> WorkOrders { get; }
        WorkOrder SelectedWorkOrder { get; set; }
        Task GetLatestWorkOrdersAsync(bool force = true);
        Task GetMoreWorkOrdersAsync();
        Task CreateAsync(WorkOrder workOrder);
        Task UpdateAsync(WorkOrder workOrder);
        Task DeleteAsync(string workOrderId);
    }
}
