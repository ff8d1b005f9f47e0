/*
 * Requests a doctor list; the only payload is one user id.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 获取医生列表
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindDoctorsByAdminIdRequest)]
    public class FindDoctorsByAdminIdRequest : ClientRequestMessage
    {
        #region Members

        /// <summary>
        /// The id is sent under the generic UserId tag; there is no separate admin tag.
        /// </summary>
        [MessageMember(RemoteDiagnosisTagsId.UserId)]
        public string UserId { get; set; }
        #endregion

        #region Methods

        public static FindDoctorsByAdminIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindDoctorsByAdminIdRequest>(message);
        }

        #endregion
    }
}
