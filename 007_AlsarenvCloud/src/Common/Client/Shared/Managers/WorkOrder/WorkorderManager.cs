/*
 * Holds one page of work orders fetched from the vCloud work order service, with a shared filter
 * whose start index selects the page. A load replaces the list, and paging forward advances the
 * start index by the number of items held. Create, delete and update call the service first.
 * Create and delete then mirror the result into the local list, and a successful create raises
 * NewWorkOrderCreated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.WorkOrder
{
    class WorkorderManager : ClientManager,IWorkOrderManager
    {
 
 #region Fields

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly List<Interfaces.Data.WorkOrder> workOrders;
        /// <summary>
        /// Set after the first non-forced load, even when that load failed, because
        /// LoadWorkOrderAsync logs errors and does not rethrow them.
        /// </summary>
        private bool workOrdersloaded;

        #endregion

        #region Properties
        /// <summary>
        /// The same filter object is sent on every load, so criteria set on it persist across
        /// loads. This class only changes its start index.
        /// </summary>
        public IWorkOrderFilter WorkOrderFilter { get; }

        public IReadOnlyList<Interfaces.Data.WorkOrder> WorkOrders => workOrders;
        public Interfaces.Data.WorkOrder SelectedWorkOrder { get; set; }

        #endregion

        #region Constructors
        public WorkorderManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            workOrders = new List<Interfaces.Data.WorkOrder>();
            WorkOrderFilter = new Interfaces.Data.WorkOrderFilter();
        }

        #endregion

        #region Methods

        private async Task LoadWorkOrderAsync()
        {
            try
            {
                var result = await _vCloudClientManager.WorkOrderSystem.GetWorkOrdersAsync(WorkOrderFilter);

                List<Interfaces.Data.WorkOrder> workorders = result.WorkOrders.ToList();
                // The list is cleared only after the request and the copy succeed, so a failed
                // load, which is only logged, leaves the previous items in place.
                workOrders.Clear();
                workOrders.AddRange(workorders);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadWorkOrderAsync ex {ex}");
            }
        }

        public async Task GetLatestWorkOrdersAsync(bool force = true)
        {
            // A forced call always reloads from index 0. A non-forced call loads only if no
            // non-forced load has run yet. Only the non-forced path sets the flag, so forced loads
            // never stop a later non-forced one.
            if (force || !workOrdersloaded)
            {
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
            // The start index moves past the page held, e.g. from 0 with 20 items to 20, then 40;
            // the result still replaces the list with just the next page.
            WorkOrderFilter.StartIndex += WorkOrders.Count;
            await LoadWorkOrderAsync();
        }


        public async Task CreateAsync(Interfaces.Data.WorkOrder workOrder)
        {
            string organizationId = workOrder.OrganizationId;
            string terminalId = workOrder.TerminalId;
            string docterId = workOrder.DoctorId;
            List<string> packageIds = workOrder.Packages.Select(x => x.Id).ToList();
            // The appointment is set locally to midnight tomorrow before sending, overriding the
            // caller's value. On success the server's value replaces it.
            workOrder.AppointmentTime = DateTime.Today.AddDays(1);
            DateTime appointmentTime = workOrder.AppointmentTime;
            string identityCardId = workOrder.IdentityCardId;
            string firstName = workOrder.FirstName;
            string lastName = workOrder.LastName;
            GenderType genderType = workOrder.GenderType;
            DateTime birthday = workOrder.Birthday;
            List<MedicalHistory> medicalHistories = workOrder.MedicalHistories.ToList();
            var workorderResult = await _vCloudClientManager.WorkOrderSystem.CreateWorkOrderAsync(
                organizationId, terminalId, docterId, packageIds, appointmentTime, identityCardId, firstName, lastName, genderType, birthday, medicalHistories);
            // A null result adds nothing and raises no event. Exceptions from the service are not
            // caught here.
            if (workorderResult != null)
            {
                workOrder.Id = workorderResult.Id;
                workOrder.Number = workorderResult.Number;
                workOrder.AppointmentTime = workorderResult.AppointmentTime;
                workOrder.CreateTime = workorderResult.CreateTime;
                // Inserted at index 0, so the new order is first in the list.
                workOrders.Insert(0, workOrder);
                OnNewWorkOrderCreated(workOrder);
            }

        }

        public async Task DeleteAsync(string workOrderId)
        {
            // The service call comes first, so if it throws the local list is untouched. An id
            // that is not in the list leaves the list as it is.
            await _vCloudClientManager.WorkOrderSystem.DeleteWorkOrderAsync(workOrderId);
            var workOrder = workOrders.FirstOrDefault(x => x.Id == workOrderId);
            if (workOrder != null)
            {
                workOrders.Remove(workOrder);
            }
        }

        public async Task UpdateAsync(Interfaces.Data.WorkOrder workOrder)
        {
            string terminalId = workOrder.TerminalId;
            string docterId = workOrder.DoctorId;
            List<string> packageIds = workOrder.Packages.Select(x => x.Id).ToList();
            // The caller's appointment time is sent as is, and the local list is not changed.
            DateTime appointmentTime = workOrder.AppointmentTime;
            string identityCardId = workOrder.IdentityCardId;
            string firstName = workOrder.FirstName;
            string lastName = workOrder.LastName;
            GenderType genderType = workOrder.GenderType;
            DateTime birthday = workOrder.Birthday;
            List<MedicalHistory> medicalHistories = workOrder.MedicalHistories.ToList();
            await _vCloudClientManager.WorkOrderSystem.UpdateWorkOrderAsync(
                workOrder.Id, terminalId, docterId, packageIds, appointmentTime, identityCardId, firstName, lastName, genderType, birthday, medicalHistories);
        }

        #endregion

        #region Embedded Types

        public event EventHandler<Interfaces.Data.WorkOrder> NewWorkOrderCreated;

        protected virtual void OnNewWorkOrderCreated(Interfaces.Data.WorkOrder e)
        {
            NewWorkOrderCreated?.Invoke(this, e);
        }
        #endregion
    }
}
