/*
 * Reply to a history request. It holds ChatInfoMessage items under the ChatInfoMessages list tag
 * and exposes them as an IEnumerable, not a list.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatMessagesResult)]
    internal class GetChatMessagesResult : DictionaryMessage
    {
        [MessageListMember(ChatTagId.ChatInfoMessages, ChatTagId.ChatInfoMessage)]
        public IEnumerable<ChatInfoMessage> ChatInfoMessages { get; set; }

        public static GetChatMessagesResult Convert(Message message)
        {
            return ConvertToMessage<GetChatMessagesResult>(message);
        }
    }
}
