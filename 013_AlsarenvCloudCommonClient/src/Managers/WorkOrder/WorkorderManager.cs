/*
 * Holds a client-side list of work orders fetched from the remote work order system one page at a
 * time through a shared filter, and mirrors create and delete calls into that list.
 * GetLatestWorkOrdersAsync resets the filter's start index and reloads, and GetMoreWorkOrdersAsync
 * advances it by the count currently held, so both depend on the same WorkOrderFilter instance,
 * whose other settings callers can change before loading. New orders get a next-day appointment
 * time, are inserted at the front of the list once the server returns them, and raise
 * NewWorkOrderCreated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.WorkOrder
{
    // Inside the namespace block: the namespace Managers.WorkOrder would hide the type otherwise.
    using WorkOrder = Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder;

    /// <summary>
    /// 工作单管理
    /// </summary>
    internal class WorkorderManager : ClientManager, IWorkOrderManager
    {
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Replaced as a whole on each successful load; CreateAsync and DeleteAsync edit it in
        /// place between loads.
        /// </summary>
        private readonly List<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder> workOrders;
        /// <summary>
        /// Set only by a non-forced load, so GetLatestWorkOrdersAsync(false) fetches once and
        /// afterwards does nothing; because load errors are caught, the flag is set even when that
        /// fetch failed.
        /// </summary>
        private bool workOrdersloaded;

        public WorkorderManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

            workOrders = new List<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder>();

            WorkOrderFilter = new Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrderFilter();
        }

        public IWorkOrderFilter WorkOrderFilter { get; }

        public IReadOnlyList<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder> WorkOrders => workOrders;

        /// <summary>
        /// 当前操作的工作单
        /// </summary>
        public Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder SelectedWorkOrder { get; set; }

        /// <summary>
        /// 新的工作单被创建
        /// </summary>
        public event EventHandler<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder> NewWorkOrderCreated;

        private async Task LoadWorkOrderAsync()
        {
            try
            {
                // Clear runs only after the fetch succeeds, so on any failure the error is logged
                // and the list already held is kept.
                var workOrders = (await _vCloudClientManager.WorkOrderSystem.GetWorkOrdersAsync(WorkOrderFilter)).WorkOrders.ToList();

                this.workOrders.Clear();
                this.workOrders.AddRange(workOrders);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadWorkOrderAsync ex {e}");
            }
        }

        public async Task GetLatestWorkOrdersAsync(bool force = true)
        {
            if (force || !workOrdersloaded)
            {
                // Restarting at index 0 discards any paging done by GetMoreWorkOrdersAsync.
                WorkOrderFilter.StartIndex = 0;

                await LoadWorkOrderAsync();

                if (!force)
                {
                    workOrdersloaded = true;
                }
            }
        }

        public async Task GetMoreWorkOrdersAsync()
        {
            // Paging moves past the page held, e.g. from 0 with 20 loaded orders to StartIndex 20,
            // then 40.
            WorkOrderFilter.StartIndex += WorkOrders.Count;

            // LoadWorkOrderAsync clears the list, so after this call only the next page is held.
            await LoadWorkOrderAsync();
        }

        public async Task CreateAsync(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder workOrder)
        {
            // Fields are copied out before the remote call; the server's result then supplies Id,
            // Number, AppointmentTime and CreateTime, overwriting the values set locally.
            var organizationId = workOrder.OrganizationId;
            var terminalId = workOrder.TerminalId;
            var doctorId = workOrder.DoctorId;
            var packageIds = workOrder.Packages.Select(x => x.Id).ToList();

            //设置预约时间
            workOrder.AppointmentTime = DateTime.Today.AddDays(1);
            // The value just assigned is the start of tomorrow in local time, DateTime.Today plus
            // one day, so whatever appointment time the caller set is replaced.
            var appointmentTime = workOrder.AppointmentTime;

            var identityCardId = workOrder.IdentityCardId;
            var firstName = workOrder.FirstName;
            var lastName = workOrder.LastName;
            var gender = workOrder.GenderType;
            var birthday = workOrder.Birthday;
            var medicalHistories = workOrder.MedicalHistories.ToList();

            var newWorkOrder = await _vCloudClientManager.WorkOrderSystem.CreateWorkOrderAsync(organizationId, terminalId, doctorId, packageIds, appointmentTime, identityCardId, firstName, lastName, gender, birthday, medicalHistories);

            // A null result leaves the local list unchanged and raises no event.
            if (newWorkOrder != null)
            {
                workOrder.Id = newWorkOrder.Id;
                workOrder.Number = newWorkOrder.Number;
                workOrder.AppointmentTime = newWorkOrder.AppointmentTime;
                workOrder.CreateTime = newWorkOrder.CreateTime;

                // Put first instead of appended; the list is not re-sorted.
                workOrders.Insert(0, workOrder);

                OnNewWorkOrderCreated(workOrder);
            }
        }

        public async Task DeleteAsync(string workOrderId)
        {
            await _vCloudClientManager.WorkOrderSystem.DeleteWorkOrderAsync(workOrderId);

            // The local list is edited only after the remote delete completes without throwing; an
            // id outside the page held is not found and nothing is removed.
            var workOrder = workOrders.FirstOrDefault(x => x.Id == workOrderId);
            if (workOrder != null)
            {
                workOrders.Remove(workOrder);
            }
        }

        public async Task UpdateAsync(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder workOrder)
        {
            var terminalId = workOrder.TerminalId;
            var doctorId = workOrder.DoctorId;
            var packageIds = workOrder.Packages.Select(x => x.Id).ToList();

            // The stored appointment time is sent as is.
            var appointmentTime = workOrder.AppointmentTime;

            var identityCardId = workOrder.IdentityCardId;
            var firstName = workOrder.FirstName;
            var lastName = workOrder.LastName;
            var gender = workOrder.GenderType;
            var birthday = workOrder.Birthday;
            var medicalHistories = workOrder.MedicalHistories.ToList();

            // Only the remote record is updated; OrganizationId is not sent, and the local list is
            // not changed.
            await _vCloudClientManager.WorkOrderSystem.UpdateWorkOrderAsync(workOrder.Id, terminalId, doctorId, packageIds, appointmentTime, identityCardId, firstName, lastName, gender, birthday, medicalHistories);
        }

        protected virtual void OnNewWorkOrderCreated(Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.WorkOrder e)
        {
            NewWorkOrderCreated?.Invoke(this, e);
        }
    }
}
