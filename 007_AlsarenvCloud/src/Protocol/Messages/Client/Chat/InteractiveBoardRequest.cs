/*
 * Interactive-board request that sends one JSON string to several recipients. Apart from the
 * recipient list, it has the same tagged fields as InteractiveBoardNotification.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.InteractiveBoardRequest)]
    internal class InteractiveBoardRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(ChatTagId.ChatSubscriberId)]
        public string ChatSubscriberId { get; set; }

        [MessageMember(ChatTagId.JsonData)]
        public string JsonData { get; set; }

        /// <summary>
        /// A mutable List whose entries use the RecipientId tag, the same tag the notification uses
        /// for its single recipient.
        /// </summary>
        [MessageListMember(ChatTagId.RecipientIds, ChatTagId.RecipientId)]
        public List<string> RecipientIds { get; set; }

        public static InteractiveBoardRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<InteractiveBoardRequest>(message);
        }
    }
}
