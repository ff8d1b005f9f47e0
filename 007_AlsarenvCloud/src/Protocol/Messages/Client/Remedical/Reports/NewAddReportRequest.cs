/*
 * Defines the newer report messages: add a report, get one report by id, list reports, and the
 * list result. Add and list requests are keyed by the user id, sent under the RdAccountId tag, and
 * by a terminal record id. The report body is a NewReportInfoMessage. The same NewReportInfo tag
 * marks the single report in the add request and each element of the list in the success message.
 * Each class decodes through DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports
{
    #region 新增报告

    [MessageClass(ReportTagId.NewAddReport)]
    class NewAddReportRequest : ClientRequestMessage
    {

        /// <summary>
        /// The property is named UserId but is read from the field tagged ReportTagId.RdAccountId.
        /// </summary>
        [MessageMember(ReportTagId.RdAccountId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// The whole report travels as one nested NewReportInfoMessage under the NewReportInfo tag.
        /// </summary>
        [MessageMember(ReportTagId.NewReportInfo)]
        public NewReportInfoMessage ReportInfo { get; set; }

        public static NewAddReportRequest Convert(Message message)
        {
            // Decodes the user id, the record id and the nested report.
            return DictionaryMessage.ConvertToMessage<NewAddReportRequest>(message);
        }
    }
    #endregion
    #region 根据报告ID查报告
    /// <summary>
    /// Derives from DictionaryMessage, not ClientRequestMessage.
    /// </summary>
    [MessageClass(ReportTagId.NewGetReport)]
    class NewGetReportRequest : DictionaryMessage
    {
        /// <summary>
        /// ReportResultId is read from the field tagged DiagnosisResultId.
        /// </summary>
        [MessageMember(ReportTagId.DiagnosisResultId)]
        public string ReportResultId { get; set; }

        public static NewGetReportRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewGetReportRequest>(message);
        }
    }
    #endregion

    #region 获取报告列表

    /// <summary>
    /// Takes the same two keys as the add request but no report body.
    /// </summary>
    [MessageClass(ReportTagId.NewGetReportsRequest)]
    class NewGetReportsRequest : ClientRequestMessage
    {

        [MessageMember(ReportTagId.RdAccountId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        public static NewGetReportsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewGetReportsRequest>(message);
        }
    }
    #endregion

    #region  获取成功
    [MessageClass(ReportTagId.NewGetReportsSuccess)]
    class NewGetReportsSuccess : DictionaryMessage
    {

        /// <summary>
        /// Elements use the NewReportInfo tag, the same tag that marks the single report in
        /// NewAddReportRequest and NewUpdateReportRequest.
        /// </summary>
        [MessageListMember(ReportTagId.Reports, ReportTagId.NewReportInfo)]
        public IReadOnlyList<NewReportInfoMessage> Reports { get; set; }

        public static NewGetReportsSuccess Convert(Message message)
        {
            // Decodes the list; each element becomes a NewReportInfoMessage.
            return DictionaryMessage.ConvertToMessage<NewGetReportsSuccess>(message);
        }
    }

    #endregion
}
