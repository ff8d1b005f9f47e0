/*
 * Request to clear the interactive board for several recipients at once. It carries the subscriber
 * ids and a mutable List of recipient ids.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ClearInteractiveBoardRequest)]
    internal class ClearInteractiveBoardRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(ChatTagId.ChatSubscriberId)]
        public string ChatSubscriberId { get; set; }

        /// <summary>
        /// Each entry uses the RecipientId tag, the same key under which
        /// ClearInteractiveBoardNotification holds its single recipient.
        /// </summary>
        [MessageListMember(ChatTagId.RecipientIds, ChatTagId.RecipientId)]
        public List<string> RecipientIds { get; set; }

        public static ClearInteractiveBoardRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClearInteractiveBoardRequest>(message);
        }
    }
}
