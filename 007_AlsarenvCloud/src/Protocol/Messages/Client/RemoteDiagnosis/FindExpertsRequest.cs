/*
 * Requests experts, narrowed only by a hospital id.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 查找专家请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindExpertsRequest)]
    public class FindExpertsRequest : ClientRequestMessage
    {
        #region Members
        /// <summary>
        /// The hospital id is the sole query field, sent under HospitalId.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.HospitalId)]
        public string HospitalId { get; set; }
        #endregion

        #region Methods

        public static FindExpertsRequest Convert(Message message)
        {
            return ConvertToMessage<FindExpertsRequest>(message);
        }

        #endregion
    }
}
