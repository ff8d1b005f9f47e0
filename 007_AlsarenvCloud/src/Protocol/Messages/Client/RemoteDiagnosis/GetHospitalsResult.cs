/*
 * Returns hospitals as a read-only list of OrganBaseInfoMessage items.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 获取医院请求返回
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.GetHospitalsResult)]
    public class GetHospitalsResult : DictionaryMessage
    {
        #region Members

        /// <summary>
        /// The items use CommonTagId.OrganizationInfo, from the common tag set, while the Hospitals
        /// container tag comes from RemoteDiagnosisTagsId.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Hospitals, CommonTagId.OrganizationInfo)]
        public IReadOnlyList<OrganBaseInfoMessage> Hospitals { get; set; }

        #endregion

        #region Methods

        public static GetHospitalsResult Convert(Message message)
        {
            return ConvertToMessage<GetHospitalsResult>(message);
        }

        #endregion
    }
}
