/*
 * Request carrying one report id string.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    /// <summary>
    /// The property is named RecordId but is bound to the ReportId tag.
    /// </summary>
    [MessageClass(APITagId.FindReportByIdRequest)]
    class FindReportByIdRequest : DictionaryMessage
    {
        //报告ID
        [MessageMember(APITagId.ReportId)]
        public string RecordId { set; get; }

        public static FindReportByIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindReportByIdRequest>(message);
        }
    }
}
