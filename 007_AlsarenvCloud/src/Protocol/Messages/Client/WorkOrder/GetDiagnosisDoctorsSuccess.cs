/*
 * Holds the reply listing diagnosis doctors, together with the nested per-doctor record the list
 * is built from. The reply carries a list of DiagnosisDoctorMessage items plus a TotalCount, which
 * is its own tagged value and is not computed from the list here. DiagnosisDoctorMessage is public
 * and is reused by GetUsersByOrganizationSuccess.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
#pragma warning disable 1591
namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetDiagnosisDoctorsSuccess)]
    class GetDiagnosisDoctorsSuccess : DictionaryMessage
    {
        [MessageListMember(WorkOrderTagId.DiagnosisDoctors, WorkOrderTagId.DiagnosisDoctor)]
        public IReadOnlyList<DiagnosisDoctorMessage> DiagnosisDoctors { get; set; }

        [MessageMember(WorkOrderTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static GetDiagnosisDoctorsSuccess Convert(Message message)
        {
            return ConvertToMessage<GetDiagnosisDoctorsSuccess>(message);
        }
    }
    [MessageClass(WorkOrderTagId.DiagnosisDoctor)]
    public class DiagnosisDoctorMessage : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.DiagnosisDoctorId)]
        public string Id { get; set; }
        [MessageMember(WorkOrderTagId.DiagnosisDoctorName)]
        public string Name { get; set; }
        /// <summary>
        /// FullName is read from and written to the LastName tag.
        /// </summary>
        [MessageMember(WorkOrderTagId.LastName)]
        public string FullName { get; set; }

        /// <summary>
        /// Each doctor can list several terminal ids, nested like the outer doctor list with a
        /// container tag and an item tag.
        /// </summary>
        [MessageListMember(WorkOrderTagId.TerminalIds, WorkOrderTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }
        /// <summary>
        /// FirstName has no access modifier, so it is private to this class.
        /// </summary>
        [MessageMember(WorkOrderTagId.FirstName)]
        string FirstName { get; set; }

        public static DiagnosisDoctorMessage Convert(Message message)
        {
            return ConvertToMessage<DiagnosisDoctorMessage>(message);
        }
    }
}
