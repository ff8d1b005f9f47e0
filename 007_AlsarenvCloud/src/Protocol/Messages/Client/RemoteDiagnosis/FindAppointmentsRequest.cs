/*
 * Queries appointments for one user, with a filter message and paging values. It uses
 * RemoteDiagnosisTagsId.PageIndex and PageSize rather than the Remedical paging tags of
 * FindPagedCollectionRequest.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 查看预约会诊请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindAppointmentsRequest)]
    public class FindAppointmentsRequest : ClientRequestMessage
    {
        #region Members

        /// <summary>
        /// Identifies whose appointments are queried.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.AppointmentsFilterMessage)]
        public AppointmentsFilterMessage Filter { get; set; }

        /// <summary>
        /// PageIndex and PageSize are plain ints, so nothing here rejects zero or negative values.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(RemoteDiagnosisTagsId.PageSize)]
        public int PageSize { get; set; }

        #endregion

        #region Methods

        public static FindAppointmentsRequest Convert(Message message)
        {
            return ConvertToMessage<FindAppointmentsRequest>(message);
        }

        #endregion
    }
}
