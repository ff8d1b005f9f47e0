/*
 * Public request listing chat table ids to check. The list is bound to the ChatMemberIds tag with
 * ChatTableId entries, the same tag pair that ValidationChatTablesResult uses.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ValidationChatTables)]
    public class ValidationChatTablesRequest : DictionaryMessage
    {
        [MessageListMember(ChatTagId.ChatMemberIds, ChatTagId.ChatTableId)]
        public IReadOnlyList<string> ChatTableIds { get; set; }

        public static ValidationChatTablesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ValidationChatTablesRequest>(message);
        }
    }
}
