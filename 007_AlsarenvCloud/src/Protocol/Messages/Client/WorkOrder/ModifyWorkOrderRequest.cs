/*
 * Request to update an existing work order, identified by Id under the WorkOrderId tag. Its fields
 * reuse the tags of CreateWorkOrderRequest for terminal, doctor, appointment time, patient,
 * package ids and medical histories, but it carries no Source or SourceId. Convert builds it from
 * a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.UpdateWorkOrder)]
    class ModifyWorkOrderRequest : ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string Id { get; set; }

        [MessageMember(WorkOrderTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(WorkOrderTagId.DiagnosisDoctorId)]
        public string DoctorId { get; set; }

        [MessageMember(WorkOrderTagId.AppointmentTime)]
        public DateTime AppointmentTime { get; set; }

        [MessageMember(WorkOrderTagId.WorkOrderPatient)]
        public WorkOrderPatientMessage Patient { get; set; }

        [MessageListMember(WorkOrderTagId.DiagnosisPackageIds, WorkOrderTagId.DiagnosisPackageId)]
        public IReadOnlyList<string> DiagnosisPackageIds { get; set; }

        /// <summary>
        /// MedicalHistories is an IEnumerable while the package ids are an IReadOnlyList, as in
        /// CreateWorkOrderRequest.
        /// </summary>
        [MessageListMember(WorkOrderTagId.MedicalRecords, WorkOrderTagId.MedicalRecord)]
        public IEnumerable<WorkOrderPatientMedicalHistoryMessage> MedicalHistories { get; set; }

        public static ModifyWorkOrderRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyWorkOrderRequest>(message);
        }
    }
}
