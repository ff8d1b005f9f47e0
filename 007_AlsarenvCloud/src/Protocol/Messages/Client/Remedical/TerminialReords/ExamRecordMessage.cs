/*
 * Base terminal record entry with the id, creation time, terminal and organization descriptions,
 * patient id and names, exam id and accession number. It is the item type of GetRecordsSuccess,
 * and Convert rebuilds it from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.TerminalRecord)]
    class ExamRecordMessage : DictionaryMessage
    {
        /// <summary>
        /// Named Id here but tagged TerminalRecordId.
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string Id { get; set; }
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// TerminalDesc and OrganizationDesc use CommonTagId tags, while the rest use
        /// RemedicalTagId tags.
        /// </summary>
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

        public new static ExamRecordMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExamRecordMessage>(message);
        }
    }
}
