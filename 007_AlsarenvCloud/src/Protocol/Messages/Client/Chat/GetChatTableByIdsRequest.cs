/*
 * Request for chat tables by id. The ids sit under ChatTableIds, and each entry is tagged
 * ChatTableId, the same key the rename notification uses.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatTableByIdsRequest)]
    internal class GetChatTableByIdsRequest: ClientRequestMessage
    {
        [MessageListMember(ChatTagId.ChatTableIds, ChatTagId.ChatTableId)]
        public IReadOnlyList<string> ChatTableIds { get; set; }

        public static GetChatTableByIdsRequest Convert(Message message)
        {
            return ConvertToMessage<GetChatTableByIdsRequest>(message);
        }
    }
}
