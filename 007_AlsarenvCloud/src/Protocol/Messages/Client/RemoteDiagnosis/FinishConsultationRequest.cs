/*
 * Internal request naming a consultation record and the user acting on it; it carries both ids and
 * nothing else.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 处理结果请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FinishConsultationRequest)]
    internal class FinishConsultationRequest : ClientRequestMessage
    {
        #region Members
        /// <summary>
        /// Both ids are plain strings, and neither is checked here for null or empty.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.ConsultationRecordId)]
        public string ConsultationRecordId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }
        #endregion

        #region Methods

        public static FinishConsultationRequest Convert(Message message)
        {
            return ConvertToMessage<FinishConsultationRequest>(message);
        }

        #endregion
    }
}
