/*
 * Paged request for a patient's medical-history records, inheriting page index, page size and
 * keyword from PagedCollectionRequest.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetPatientMedicalRecords)]
    class LoadMedicalHistoryRecordsRequest : PagedCollectionRequest
    {
        [MessageMember(WorkOrderTagId.PatientId)]
        public string PatientId { get; set; }

        /// <summary>
        /// LoadAll is a separate boolean sent next to the paging fields.
        /// </summary>
        [MessageMember(WorkOrderTagId.LoadAll)]
        public bool LoadAll { get; set; }

        public static LoadMedicalHistoryRecordsRequest Convert(Message message)
        {
            return ConvertToMessage<LoadMedicalHistoryRecordsRequest>(message);
        }
    }
}
