/*
 * Reply holding one page of WorkOrderPatientMedicalHistoryMessage records and a TotalCount;
 * Convert builds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetPatientMedicalRecordsSuccess)]
    class LoadMedicalHistoryRecordsSuccess : DictionaryMessage
    {
        /// <summary>
        /// Uses the same MedicalRecords and MedicalRecord tags as the MedicalHistories lists in the
        /// create and modify work-order requests.
        /// </summary>
        [MessageListMember(WorkOrderTagId.MedicalRecords, WorkOrderTagId.MedicalRecord)]
        public IReadOnlyList<WorkOrderPatientMedicalHistoryMessage> MedicalRecords { get; set; }

        [MessageMember(WorkOrderTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static LoadMedicalHistoryRecordsSuccess Convert(Message message)
        {
            return ConvertToMessage<LoadMedicalHistoryRecordsSuccess>(message);
        }
    }
}
