/*
 * Holds one poster report record: its id, service URL, patient id and name, report time and record
 * time, poster state, a name, and the report content as a string. Every member is a single tagged
 * value read by ConvertToMessage, with no lists.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.PosterReportInfo)]
    class PosterReportInfoMessage : DictionaryMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageMember(AdminTagId.ServiceUrl)]
        public string ServiceUrl { get; set; }

        [MessageMember(AdminTagId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(AdminTagId.PatientFirstName)]
        public string PatientFirstName { get; set; }

        [MessageMember(AdminTagId.PatientLastName)]
        public string PatientLastName { get; set; }

        /// <summary>
        /// ReportCreateTime and CreateTime have separate tags, so the report's own time and the
        /// record's time are carried independently.
        /// </summary>
        [MessageMember(AdminTagId.ReportCreateTime)]
        public DateTime ReportCreateTime { get; set; }

        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// The ReportPosterState enum is carried under the tag of the same name.
        /// </summary>
        [MessageMember(AdminTagId.ReportPosterState)]
        public ReportPosterState State { get; set; }

        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// ReportContent is kept as a plain string, and this type does not parse it.
        /// </summary>
        [MessageMember(AdminTagId.ReportContent)]
        public string ReportContent { get; set; }
        
        public static new PosterReportInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PosterReportInfoMessage>(message);
        }
    }
}
