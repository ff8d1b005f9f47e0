/*
 * Asks to delete one distribution, identified only by the id under TeachingTagId.Id.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 删除布置请求
    /// </summary>
    [MessageClass(TeachingTagId.DeleteDistributionRequest)]
    public class DeleteDistributionRequest : ClientRequestMessage
    {
        /// <summary>
        /// 布置Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Hides the base Convert so the result comes back typed as this request.
        /// </summary>
        public new static DeleteDistributionRequest Convert(Message message)
        {
            return ConvertToMessage<DeleteDistributionRequest>(message);
        }
    }
}
