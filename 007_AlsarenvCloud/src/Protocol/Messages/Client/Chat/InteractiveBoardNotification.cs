/*
 * Single-recipient interactive-board notification carrying the subscriber ids, a JSON payload held
 * as a string, and one RecipientId.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.InteractiveBoardNotification)]
    internal class InteractiveBoardNotification : ClientRequestMessage
    {
        [MessageMember(ChatTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(ChatTagId.ChatSubscriberId)]
        public string ChatSubscriberId { get; set; }

        /// <summary>
        /// JsonData is carried as a plain string, and this type neither parses nor checks it.
        /// </summary>
        [MessageMember(ChatTagId.JsonData)]
        public string JsonData { get; set; }

        [MessageMember(ChatTagId.RecipientId)]
        public string RecipientId { get; set; }

        public static InteractiveBoardNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<InteractiveBoardNotification>(message);
        }
    }
}
