/*
 * Internal result holding one page of DiagnosisResultMessage items plus a total count.
 */
using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    /// <summary>
    /// 会诊手机端-查看用户影像数据的诊断结果列表请求返回结果
    /// </summary>
    [MessageClass(RemedicalTagId.FindDiagnosisResultsSuccess)]
    internal class FindUserDiagnosisResultsResult : DictionaryMessage
    {
        #region Members

        /// <summary>
        /// 诊断结果列表
        /// </summary>
        [MessageListMember(RemedicalTagId.DiagnosisResults, RemedicalTagId.DiagnosisResult)]
        public IReadOnlyList<DiagnosisResultMessage> DiagnosisResults { get; set; }

        /// <summary>
        /// The total count is sent under its own tag, independent of how many items the list holds.
        /// </summary>
        [MessageMember(RemedicalTagId.TotalCount)]
        public int TotalCount { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static FindUserDiagnosisResultsResult Convert(Message message)
        {
            return ConvertToMessage<FindUserDiagnosisResultsResult>(message);
        }

        #endregion
    }
}
