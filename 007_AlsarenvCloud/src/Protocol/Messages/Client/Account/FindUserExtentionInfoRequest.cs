using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.FindUserExtentionInfoRequest.
    /// </summary>
    [MessageClass(AccountTagId.FindUserExtentionInfoRequest)]
    internal class FindUserExtentionInfoRequest : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets account Id.
        /// </summary>
        [MessageMember(AccountTagId.AccountId)]
        public string AccountId { get; set; }
        /// <summary>
        /// Converts receiver to FindUserExtentionInfoRequest.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return FindUserExtentionInfoRequest.</returns>
        public static FindUserExtentionInfoRequest Convert(Message message)
        {
            // Unlike the other requests, this one derives from DictionaryMessage rather than
            // ClientRequestMessage. Only AccountId is read.
            return DictionaryMessage.ConvertToMessage<FindUserExtentionInfoRequest>(message);
        }
    }
}
