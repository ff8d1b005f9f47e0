/*
 * Reply listing the members of a chat table as ChatMemberMessage entries under the ChatMembers
 * list tag. Members is a mutable List, unlike the IReadOnlyList in GetChatTableResult.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatTableMembersResult)]
    internal class GetChatTableMembersResult : DictionaryMessage
    {
        [MessageListMember(ChatTagId.ChatMembers, ChatTagId.ChatMember)]
        public List<ChatMemberMessage> Members { get; set; }

        public static GetChatTableMembersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetChatTableMembersResult>(message);
        }
    }
}
