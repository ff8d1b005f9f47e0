/*
 * Defines report update messages in two shapes. UpdateReportRequest derives from DictionaryMessage
 * and carries a ReportInfoMessage under the ReportInfo tag. NewUpdateReportRequest derives from
 * ClientRequestMessage and carries a NewReportInfoMessage under the NewReportInfo tag. Both use
 * the same UserId-under-RdAccountId and TerminalRecordId keys as the add and list requests.
 * UpdateReportSuccess returns only a report code.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Report;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports
{
    #region 修改报告

    [MessageClass(ReportTagId.UpdateReport)]
    class UpdateReportRequest : DictionaryMessage
    {
        /// <summary>
        /// UserId is read from the RdAccountId tag, as in the other report requests.
        /// </summary>
        [MessageMember(ReportTagId.RdAccountId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// Uses ReportInfoMessage and the ReportInfo tag, not the NewReportInfo pair used by
        /// NewUpdateReportRequest.
        /// </summary>
        [MessageMember(ReportTagId.ReportInfo)]
        public ReportInfoMessage ReportInfo { get; set; }

        public static UpdateReportRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateReportRequest>(message);
        }
    }
    #endregion

    #region 修改报告成功
    [MessageClass(ReportTagId.UpdateReportSuccess)]
    class UpdateReportSuccess : DictionaryMessage
    {
        #region 报告编号

        /// <summary>
        /// ReportCode is the only member of the success message.
        /// </summary>
        [MessageMember(ReportTagId.ReportCode)]
        public string ReportCode { get; set; }


        public static UpdateReportSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateReportSuccess>(message);
        }
        #endregion
    }
    #endregion



    #region  修改报告

    /// <summary>
    /// Same member tags and keys as NewAddReportRequest, recognised as an update only by the
    /// NewUpdateReport class tag.
    /// </summary>
    [MessageClass(ReportTagId.NewUpdateReport)]
    class NewUpdateReportRequest : ClientRequestMessage
    {

        [MessageMember(ReportTagId.RdAccountId)]
        public string UserId { get; set; }

        [MessageMember(ReportTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        [MessageMember(ReportTagId.NewReportInfo)]
        public NewReportInfoMessage ReportInfo { get; set; }

        public static NewUpdateReportRequest Convert(Message message)
        {
            // Decodes the user id, the record id and the nested NewReportInfoMessage.
            return DictionaryMessage.ConvertToMessage<NewUpdateReportRequest>(message);
        }
    }
    #endregion
}
