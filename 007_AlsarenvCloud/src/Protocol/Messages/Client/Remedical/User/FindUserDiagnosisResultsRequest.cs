/*
 * Requests a user's diagnosis results page by page. The paging fields come from
 * FindPagedCollectionRequest, and this class adds a filter message and the user id.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Remedical.User
{
    /// <summary>
    /// 查看用户影像数据的诊断结果列表请求
    /// </summary>
    [MessageClass(RemedicalTagId.GetUserDiagnosisResults)]
    internal class FindUserDiagnosisResultsRequest : FindPagedCollectionRequest
    {
        #region Properties

        /// <summary>
        /// 查看终端数据诊断结果过滤条件
        /// </summary>
        [MessageMember(RemedicalTagId.ResultFilter)]
        public UserDiagnosisResultFilterMessage Filter { get; set; }

        /// <summary>
        /// The user id travels under the RdAccountId tag, not a tag named for users.
        /// </summary>
        [MessageMember(RemedicalTagId.RdAccountId)]
        public string UserId { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates to ConvertToMessage with this class as the target.
        /// </summary>
        public static FindUserDiagnosisResultsRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserDiagnosisResultsRequest>(message);
        }

        #endregion
    }
}
