/*
 * Feature contract for the work order service: it queries orders by an IWorkOrderFilter, creates,
 * updates and deletes orders, and lists the exam packages and doctors available to an
 * organization.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IWorkOrderSystem : IFeature
    {
        Task<WorkOrdersResult> GetWorkOrdersAsync(IWorkOrderFilter filter);
        /// <summary>
        /// Takes the organization, terminal, doctor and packages, then the patient's identity,
        /// name, gender, birthday and medical history, and returns the created order.
        /// </summary>
        Task<WorkOrder> CreateWorkOrderAsync(
            string organizationId, string terminalId, string docterId, IEnumerable<string> packageIds,
            DateTime appointmentTime, string identityCardId, string firstName, string lastName, GenderType genderType,
            DateTime birthday, IEnumerable<MedicalHistory> medicalHistories);
        Task DeleteWorkOrderAsync(string workOrderId);
        /// <summary>
        /// Takes the same patient data as CreateWorkOrderAsync but is keyed by workOrderId instead
        /// of organizationId, and returns no order.
        /// </summary>
        Task UpdateWorkOrderAsync(
            string workOrderId, string terminalId, string docterId, IEnumerable<string> packageIds,
            DateTime appointmentTime, string identityCardId, string firstName, string lastName, GenderType genderType,
            DateTime birthday, IEnumerable<MedicalHistory> medicalHistories);
        Task<IEnumerable<ExamPackage>> GetAvailableExamPackagesAsync(string organizationId);
        Task<IEnumerable<LocalUserAddress>> GetAvailableDoctors(string organizationId);
    }
}
