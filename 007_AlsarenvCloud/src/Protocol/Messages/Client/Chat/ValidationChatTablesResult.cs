/*
 * Public reply listing the chat table ids that are not available, as strings under the
 * ChatMemberIds list tag with ChatTableId entries; Convert maps a received Message onto the
 * read-only list.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ValidationChatTablesResult)]
    public class ValidationChatTablesResult : DictionaryMessage
    {
        [MessageListMember(ChatTagId.ChatMemberIds, ChatTagId.ChatTableId)]
        public IReadOnlyList<string> NotAvailableChatTableIds { get; set; }

        public static ValidationChatTablesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ValidationChatTablesResult>(message);
        }
    }
}
