using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.AIDiagnosis
{
    /// <summary>
    /// Request: find report AI select index.
    /// </summary>
    [MessageClass(RemedicalTagId.FindReportAISelectIndexRequest)]
    public class FindReportAISelectIndexRequest : ClientRequestMessage
    {
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        public static FindReportAISelectIndexRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindReportAISelectIndexRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find report AI select index.
    /// </summary>
    [MessageClass(RemedicalTagId.FindReportAISelectIndexResult)]
    public class FindReportAISelectIndexResult : DictionaryMessage
    {
        [MessageListMember(RemedicalTagId.AIIndexResults, RemedicalTagId.ReportAIIndexResultMessage)]
        public IReadOnlyList<ReportAIIndexResultMessage> AIIndexResults { get; set; }

        [MessageMember(RemedicalTagId.UpdateTime)]
        public DateTime UpdateTime { get; set; }

        public static FindReportAISelectIndexResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindReportAISelectIndexResult>(message);
        }
    }

    /// <summary>
    /// Item: report AI index result.
    /// </summary>
    [MessageClass(RemedicalTagId.ReportAIIndexResultMessage)]
    public class ReportAIIndexResultMessage : DictionaryMessage
    {
        [MessageMember(RemedicalTagId.ReportAIIndexResultMessageTerminalDataId)]
        public string TerminalDataId { get; set; }

        [MessageListMember(RemedicalTagId.AIIndexes, RemedicalTagId.AIIndexesItem)]
        public List<int> AIIndexes { get; set; }

        public static ReportAIIndexResultMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReportAIIndexResultMessage>(message);
        }
    }
}
