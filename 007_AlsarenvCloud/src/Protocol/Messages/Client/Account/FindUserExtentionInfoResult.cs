using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    /// <summary>
    /// Its Id is AccountTagId.FindUserExtentionInfoResult.
    /// </summary>
    [MessageClass(AccountTagId.FindUserExtentionInfoResult)]
    internal class FindUserExtentionInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets ApplicationMessages.
        /// </summary>
        [MessageListMember(AccountTagId.ApplicationInfoMessages, AccountTagId.ApplicationInfoMessage)]
        public IReadOnlyList<ApplicationInfoMessage> ApplicationMessages { get; set; }
        /// <summary>
        /// Converts receiver to FindUserExtentionInfoResult.
        /// </summary>
        /// <param name="message"></param>
        /// <returns>return FindUserExtentionInfoResult.</returns>
        public static FindUserExtentionInfoResult Convert(Message message)
        {
            // ApplicationMessages is read from the same list tags as AssignedFeatures on the
            // detail messages. It is exposed as IReadOnlyList.
            return DictionaryMessage.ConvertToMessage<FindUserExtentionInfoResult>(message);
        }
    }
}
