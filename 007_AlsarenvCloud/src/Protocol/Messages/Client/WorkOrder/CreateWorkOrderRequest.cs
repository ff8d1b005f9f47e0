/*
 * Describes the request that creates a work order. The class is bound to the CreateWorkOrder tag,
 * and each property is bound to its own WorkOrderTagId. Convert turns a received Message into this
 * typed form through DictionaryMessage.ConvertToMessage. It derives from ClientRequestMessage
 * rather than directly from DictionaryMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.CreateWorkOrder)]
    class CreateWorkOrderRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(WorkOrderTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// The doctor id travels under the DiagnosisDoctorId tag.
        /// </summary>
        [MessageMember(WorkOrderTagId.DiagnosisDoctorId)]
        public string DoctorId { get; set; }

        [MessageMember(WorkOrderTagId.AppointmentTime)]
        public DateTime AppointmentTime { get; set; }

        /// <summary>
        /// List members name two tags: the outer one for the collection and the inner one for each
        /// element, here each package id.
        /// </summary>
        [MessageListMember(WorkOrderTagId.DiagnosisPackageIds, WorkOrderTagId.DiagnosisPackageId)]
        public IReadOnlyList<string> DiagnosisPackageIds { get; set; }

        [MessageMember(WorkOrderTagId.WorkOrderPatient)]
        public WorkOrderPatientMessage Patient { get; set; }

        [MessageMember(WorkOrderTagId.WorkOrderSource)]
        public WorkOrderSource Source { get; set; }
        [MessageMember(WorkOrderTagId.SourceId)]
        public string SourceId { get; set; }
        [MessageListMember(WorkOrderTagId.MedicalRecords, WorkOrderTagId.MedicalRecord)]
        public IEnumerable<WorkOrderPatientMedicalHistoryMessage> MedicalHistories { get; set; }

        public static CreateWorkOrderRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateWorkOrderRequest>(message);
        }
    }

}
