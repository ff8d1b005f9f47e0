/*
 * Requests exported consultations for one user within a time range given by start and end times.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 查看导出的会诊信息请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindExportedConsultationsRequest)]
    public class FindExportedConsultationsRequest : ClientRequestMessage
    {
        #region Members

        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// StartTime and EndTime are non-nullable DateTime, so an unset bound is default(DateTime)
        /// rather than null. Nothing here checks that StartTime comes before EndTime.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.StartTime)]
        public DateTime StartTime { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.EndTime)]
        public DateTime EndTime { get; set; }
        #endregion

        #region Methods

        public static FindExportedConsultationsRequest Convert(Message message)
        {
            return ConvertToMessage<FindExportedConsultationsRequest>(message);
        }

        #endregion
    }
}
