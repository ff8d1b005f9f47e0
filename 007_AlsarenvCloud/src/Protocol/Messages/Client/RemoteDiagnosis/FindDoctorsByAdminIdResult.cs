/*
 * Returns doctors as a read-only list of DoctorMessage items.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 获取医生列表返回结果
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindDoctorsByAdminIdResult)]
    public class FindDoctorsByAdminIdResult : DictionaryMessage
    {
        #region Members

        /// <summary>
        /// Items sit under the DoctorMessage tag inside the Doctors container tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Doctors, RemoteDiagnosisTagsId.DoctorMessage)]
        public IReadOnlyList<DoctorMessage> Doctors { get; set; }

        #endregion

        #region Methods

        public static FindDoctorsByAdminIdResult Convert(Message message)
        {
            return ConvertToMessage<FindDoctorsByAdminIdResult>(message);
        }

        #endregion
    }
}
