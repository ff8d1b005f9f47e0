/*
 * Reply listing chat member ids as plain strings. The list is tagged MessageIds and its entries
 * ChatMemberId, and Convert maps a received Message onto the IEnumerable.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.UsersIsNotFriendsResult)]
    internal class UsersIsNotFriendsResult : DictionaryMessage
    {
        [MessageListMember(ChatTagId.MessageIds, ChatTagId.ChatMemberId)]
        public IEnumerable<string> NotFriendIds { get; set; }

        public static UsersIsNotFriendsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UsersIsNotFriendsResult>(message);
        }
    }
}
