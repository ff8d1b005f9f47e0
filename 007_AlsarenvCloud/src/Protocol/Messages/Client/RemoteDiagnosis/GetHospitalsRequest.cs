/*
 * Requests hospitals for one user; the only payload is the user id.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;


namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 获取医院请求
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetHospitalsRequest)]
    public class GetHospitalsRequest : ClientRequestMessage
    {
        #region Members
        /// <summary>
        /// Sent under the generic UserId tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }
        #endregion

        #region Methods

        public static GetHospitalsRequest Convert(Message message)
        {
            return ConvertToMessage<GetHospitalsRequest>(message);
        }

        #endregion
    }

}
