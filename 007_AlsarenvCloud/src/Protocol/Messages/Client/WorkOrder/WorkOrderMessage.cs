/*
 * Describes one work order as a whole: id, number, appointment time, source, doctor, record text,
 * state, nested organization, terminal and patient messages, and lists of diagnosis packages and
 * medical histories. Most members use WorkOrderTagId tags, but Organization and Terminal use
 * CommonTagId tags from the common messages namespace. Convert maps a received Message onto this
 * type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.WorkOrder)]
    public class WorkOrderMessage: DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string Id { get; set; }
        /// <summary>
        /// Non-nullable, unlike the patient's Birthday and ExpireDate, so an unset appointment
        /// holds DateTime.MinValue.
        /// </summary>
        [MessageMember(WorkOrderTagId.AppointmentTime)]
        public DateTime AppointmentTime { get; set; }
        [MessageMember(WorkOrderTagId.WorkOrderNumber)]
        public int Number { get; set; }
        [MessageMember(WorkOrderTagId.SourceId)]
        public string SourceId { get; set; }
        [MessageMember(WorkOrderTagId.SourceName)]
        public string SourceName { get; set; }
        [MessageMember(WorkOrderTagId.DiagnosisDoctorId)]
        public string DoctorId { get; set; }
        /// <summary>
        /// The MedicalRecord tag keys this string and is also the element tag of MedicalHistories
        /// and the class tag of WorkOrderPatientMedicalHistoryMessage.
        /// </summary>
        [MessageMember(WorkOrderTagId.MedicalRecord)]
        public string MedicalRecord { get; set; }
        [MessageMember(WorkOrderTagId.WorkOrderSource)]
        public WorkOrderSource Source { get; set; }
        [MessageMember(WorkOrderTagId.WorkOrderState)]
        public WorkOrderState State { get; set; }
        [MessageMember(CommonTagId.OrganizationInfo)]
        public OrganBaseInfoMessage Organization { get; set; }
        [MessageMember(CommonTagId.TerminalInfo)]
        public TerminalBaseInfoMessage Terminal { get; set; }
        /// <summary>
        /// Keyed by WorkOrderPatient, which is also WorkOrderPatientMessage's class tag.
        /// </summary>
        [MessageMember(WorkOrderTagId.WorkOrderPatient)]
        public WorkOrderPatientMessage Patient { get; set; }

        [MessageListMember(WorkOrderTagId.DiagnosisPackages, WorkOrderTagId.DiagnosisPackage)]
        public IReadOnlyList<WorkOrderDiagPkgMessage> DiagnosisPackages { get; set; }
        [MessageListMember(WorkOrderTagId.MedicalRecords, WorkOrderTagId.MedicalRecord)]
        public IReadOnlyList<WorkOrderPatientMedicalHistoryMessage> MedicalHistories { get; set; }

        public static WorkOrderMessage Convert(Message message)
        {
            return ConvertToMessage<WorkOrderMessage>(message);
        }
    }
}
