/*
 * Reply listing chat tables, with each ChatTableMessage under the ChatTableMessage entry tag
 * inside the ChatTables list tag; Convert maps a received Message onto the read-only list.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatTableByIdsResult)]
    internal class GetChatTableByIdsResult : DictionaryMessage
    {
        [MessageListMember(ChatTagId.ChatTables, ChatTagId.ChatTableMessage)]
        public IReadOnlyList<ChatTableMessage> ChatTableMessages { get; set; }

        public static GetChatTableByIdsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetChatTableByIdsResult>(message);
        }
    }
}
