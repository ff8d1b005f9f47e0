/*
 * Terminal record entry with the same members as ExamRecord1Message plus an AI diagnosis status,
 * bound to the TerminalRecord2 class tag. GetRecords2Success lists it, and Convert rebuilds it
 * from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords
{
    [MessageClass(RemedicalTagId.TerminalRecord2)]
    class ExamRecord2Message : DictionaryMessage
    {
        /// <summary>
        /// The id is read under TerminalRecordId, the same tag the record requests use for the
        /// record id they name.
        /// </summary>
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
        [MessageMember(RemedicalTagId.HasCarotid3D)]
        public bool HasCarotid3D { get; set; }
        /// <summary>
        /// This is the only member beyond ExamRecord1Message; as an enum it holds the enum's zero
        /// value when unset.
        /// </summary>
        [MessageMember(RemedicalTagId.AIDiagnosisStatus)]
        public EnumAiDiagnosisStatus AIDiagnosisStatus { get; set; }
        public new static ExamRecord2Message Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExamRecord2Message>(message);
        }
    }
}
