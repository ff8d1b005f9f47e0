/*
 * Carries the same account id and distribution id, under the same tags, as
 * FindAnswerSheetsByDistributionIdRequest. Only its class tag,
 * FindAnswerSheetsByDistributionIdRequest2, tells the two requests apart.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 根据布置查找答卷列表请求消息(作业考评)
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByDistributionIdRequest2)]
    public class FindAnswerSheetsByDistributionIdRequest2 : ClientRequestMessage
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
        /// Hides the base Convert so callers receive the second request type rather than the base
        /// message.
        /// </summary>
        public new static FindAnswerSheetsByDistributionIdRequest2 Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsByDistributionIdRequest2>(message);
        }
    }
}
