/*
 * Asks for the answer sheets of one distribution on behalf of an account which, per its comment,
 * may be a teacher or a student. FindAnswerSheetsByDistributionIdRequest2 carries the same two
 * members under a different class tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 根据布置查找答卷列表请求消息
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByDistributionIdRequest)]
    public class FindAnswerSheetsByDistributionIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// 账户Id(教师Id 或 学生Id)
        /// </summary>
        [MessageMember(TeachingTagId.AccountId)]
        public string AccountId { get; set; }

        /// <summary>
        /// 布置Id
        /// </summary>
        [MessageMember(TeachingTagId.DistributionId)]
        public string DistributionId { get; set; }

        /// <summary>
        /// Hides the base Convert to return this request type.
        /// </summary>
        public new static FindAnswerSheetsByDistributionIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsByDistributionIdRequest>(message);
        }
    }
}
