using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.AddRemarkInfoResult.
    /// </summary>
    [MessageClass(AccountTagId.AddRemarkInfoResult)]
    internal class AddRemarkInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets remarkId.
        /// </summary>
        [MessageMember(AccountTagId.RemarkId)]
        public string Id { get; set; }
        /// <summary>
        /// Converts receiver to AddRemarkInfoResult.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return AddRemarkInfoResult.</returns>
        public static AddRemarkInfoResult Convert(Message message)
        {
            // Id is bound to the RemarkId tag, not to a general account id tag. This property
            // therefore holds the remark's id, even though it has the same name as the account Id
            // on other messages.
            return DictionaryMessage.ConvertToMessage<AddRemarkInfoResult>(message);
        }
    }
}
