/*
 * Asks to add an account to a class, carrying the account id and the class id under TeachingTagId
 * tags. ApplyJoinClassResult is the matching reply and holds the resulting ApplyState.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 申请加入班级
    /// </summary>
    [MessageClass(TeachingTagId.ApplyJoinClassRequest)]
    public class ApplyJoinClassRequest : ClientRequestMessage
    {
        /// <summary>
        /// 账号Id
        /// </summary>
        [MessageMember(TeachingTagId.AccountId)]
        public string AccountId { get; set; }

        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// Hides the base Convert to return this request type.
        /// </summary>
        public new static ApplyJoinClassRequest Convert(Message message)
        {
            return ConvertToMessage<ApplyJoinClassRequest>(message);
        }
    }
}
