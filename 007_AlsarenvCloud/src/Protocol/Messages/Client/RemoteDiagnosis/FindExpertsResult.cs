/*
 * Returns experts as a read-only list of ExpertInfoMessage items.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis
{
    /// <summary>
    /// 查找专家请求返回结果
    /// </summary>
    [MessageClass(RemoteDiagnosisTagsId.FindExpertsResult)]
    public class FindExpertsResult : DictionaryMessage
    {
        #region Members

        /// <summary>
        /// Each element is read under the ExpertInfoMessage item tag inside the Experts container
        /// tag.
        /// </summary>
        [MessageListMember(RemoteDiagnosisTagsId.Experts, RemoteDiagnosisTagsId.ExpertInfoMessage)]
        public IReadOnlyList<ExpertInfoMessage> Experts { get; set; }

        #endregion

        #region Methods
        public static FindExpertsResult Convert(Message message)
        {
            return ConvertToMessage<FindExpertsResult>(message);
        }
        #endregion
    }
}
