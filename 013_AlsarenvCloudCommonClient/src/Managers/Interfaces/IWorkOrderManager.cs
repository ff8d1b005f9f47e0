using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    // Inside the namespace block: the namespace Managers.WorkOrder would hide the type otherwise.
    using WorkOrder = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder;

    /// <summary>
    /// Internal paged list of appointment work orders, driven by WorkOrderFilter.
    /// </summary>
    interface IWorkOrderManager : IClientManager
    {
        #region 属性

        /// <summary>
        /// 预约单的筛选条件
        /// </summary>
        IWorkOrderFilter WorkOrderFilter { get; }

        /// <summary>
        /// 所有预约单
        /// </summary>
        IReadOnlyList<WorkOrder> WorkOrders { get; }

        /// <summary>
        /// 选中的预约单
        /// </summary>
        WorkOrder SelectedWorkOrder { get; set; }

        #endregion

        #region 事件

        /// <summary>
        /// 创建了新的预约单
        /// </summary>
        event EventHandler<WorkOrder> NewWorkOrderCreated;

        #endregion

        #region 方法

        /// <summary>
        /// 分页获取预约单Model列表
        /// </summary>
        /// <param name="force">是否立刻更新数据</param>
        /// <returns></returns>
        Task GetLatestWorkOrdersAsync(bool force = true);

        /// <summary>
        /// 继续获取更多预约单
        /// </summary>
        /// <returns></returns>
        Task GetMoreWorkOrdersAsync();

        /// <summary>
        /// 创建新的预约单
        /// </summary>
        /// <param name="workOrder"></param>
        /// <returns></returns>
        Task CreateAsync(WorkOrder workOrder);

        /// <summary>
        /// 更新已有的预约单
        /// </summary>
        /// <param name="workOrder"></param>
        /// <returns></returns>
        Task UpdateAsync(WorkOrder workOrder);

        /// <summary>
        /// 删除已有的预约单
        /// </summary>
        /// <param name="workOrderId"></param>
        /// <returns></returns>
        Task DeleteAsync(string workOrderId);

        #endregion
    }
}
