/*
 * Notification to clear an interactive board, addressed to a single RecipientId along with the
 * subscriber and chat subscriber ids. It derives from ClientRequestMessage, and Convert calls
 * DictionaryMessage.ConvertToMessage by name.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ClearInteractiveBoardNotification)]
    internal class ClearInteractiveBoardNotification : ClientRequestMessage
    {
        [MessageMember(ChatTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(ChatTagId.ChatSubscriberId)]
        public string ChatSubscriberId { get; set; }

        /// <summary>
        /// Singular counterpart of ClearInteractiveBoardRequest.RecipientIds, using the same
        /// RecipientId tag as that list's entries.
        /// </summary>
        [MessageMember(ChatTagId.RecipientId)]
        public string RecipientId { get; set; }

        public static ClearInteractiveBoardNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClearInteractiveBoardNotification>(message);
        }
    }
}
