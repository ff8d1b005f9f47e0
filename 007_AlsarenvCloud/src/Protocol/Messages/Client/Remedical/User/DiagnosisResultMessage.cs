/*
 * Internal record of one diagnosis result: its id, a nested ReportMessage, the id of the terminal
 * record it belongs to, and a creation time. Its class tag DiagnosisResult is the item tag that
 * FindUserDiagnosisResultsResult uses for its DiagnosisResults list.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    [MessageClass(RemedicalTagId.DiagnosisResult)]
    internal class DiagnosisResultMessage : DictionaryMessage
    {
        #region Members

        /// <summary>
        /// ID
        /// </summary>
        [MessageMember(RemedicalTagId.ID)]
        public string Id { get; set; }

        /// <summary>
        /// 报告
        /// </summary>
        [MessageMember(RemedicalTagId.Report)]
        public ReportMessage ReportContent { get; set; }

        /// <summary>
        /// 终端记录ID
        /// </summary>
        [MessageMember(RemedicalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(RemedicalTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Builds this typed view from a Message through the inherited ConvertToMessage.
        /// </summary>
        public static DiagnosisResultMessage Convert(Message message)
        {
            return ConvertToMessage<DiagnosisResultMessage>(message);
        }
        #endregion
    }
}
