/*
 * Describes one medical-history entry of a patient, with its own id, the patient id, the history
 * text and a creation time; it is the element type of WorkOrderMessage.MedicalHistories.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.MedicalRecord)]
    public class WorkOrderPatientMedicalHistoryMessage : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.MedicalRecordId)]
        public string Id { get; set; }
        [MessageMember(WorkOrderTagId.PatientId)]
        public string PatientId { get; set; }
        [MessageMember(WorkOrderTagId.PatientMedicalHistory)]
        public string MedicalHistory { get; set; }
        /// <summary>
        /// Non-nullable, so an entry built without a time holds DateTime.MinValue.
        /// </summary>
        [MessageMember(WorkOrderTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        public static WorkOrderPatientMedicalHistoryMessage Convert(Message message)
        {
            return ConvertToMessage<WorkOrderPatientMedicalHistoryMessage>(message);
        }
    }
}
