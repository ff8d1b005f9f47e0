/*
 * One terminal record entry holding the record id, creation time, terminal and organization
 * descriptions, patient id and names, exam id, accession number and a carotid 3D flag. It is the
 * item type of GetRecords1Success, and Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    /// <summary>
    /// Shares the TerminalRecord class tag with ExamRecordMessage and differs from it only by the
    /// added HasCarotid3D member.
    /// </summary>
    [MessageClass(RemedicalTagId.TerminalRecord)]
    class ExamRecord1Message : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string Id { get; set; }
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        [MessageMember(CommonTagId.TerminalDescription)]
        public string TerminalDesc { get; set; }
        [MessageMember(CommonTagId.OrganizationDescription)]
        public string OrganizationDesc { get; set; }
        [MessageMember(RemedicalTagId.PatientId)]
        public string PatientId { get; set; }
        [MessageMember(RemedicalTagId.FirstName)]
        public string PatientFirstName { get; set; }
        [MessageMember(RemedicalTagId.LastName)]
        public string PatientLastName { get; set; }
        [MessageMember(RemedicalTagId.ExamId)]
        public string ExamId { get; set; }
        [MessageMember(RemedicalTagId.AccessionNumber)]
        public string AccessionNumber { get; set; }
        /// <summary>
        /// Left unset, it stays false, the bool default.
        /// </summary>
        [MessageMember(RemedicalTagId.HasCarotid3D)]
        public bool HasCarotid3D { get; set; }

        public new static ExamRecord1Message Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExamRecord1Message>(message);
        }
    }
}
