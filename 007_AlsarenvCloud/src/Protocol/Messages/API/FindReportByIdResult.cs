/*
 * Two result types share the FindReportByIdResult class tag. The public NewFindReportByIdResult
 * wraps a NewReportInfoMessage, and the internal FindReportByIdResult wraps a ReportInfoMessage;
 * each nested tag comes from ReportTagId.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindReportByIdResult)]
    public class NewFindReportByIdResult : DictionaryMessage
    {
        [MessageMember(ReportTagId.NewReportInfo)]
        public NewReportInfoMessage ReportInfo { get; set; }

        public static NewFindReportByIdResult Convert(Message message)
        {
            return ConvertToMessage<NewFindReportByIdResult>(message);
        }
    }

    /// <summary>
    /// This class has the same class tag as the one above, so the tag alone does not tell the two
    /// apart; the caller chooses which Convert to call.
    /// </summary>
    [MessageClass(APITagId.FindReportByIdResult)]
    class FindReportByIdResult : DictionaryMessage
    {
        [MessageMember(ReportTagId.ReportInfo)]
        public ReportInfoMessage ReportInfo { set; get; }

        public static FindReportByIdResult Convert(Message message)
        {
            return ConvertToMessage<FindReportByIdResult>(message);
        }
    }

}
