/*
 * Notification that a member was removed from a chat table, naming the table and the member by id
 * and by name.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.RemoveTableMemberNotification)]
    internal class RemoveTableMemberNotification : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        /// <summary>
        /// MemberId is bound to the ChatMemberId tag, the same tag LoadFailedMessagesRequest uses.
        /// </summary>
        [MessageMember(ChatTagId.ChatMemberId)]
        public string MemberId { get; set; }

        [MessageMember(ChatTagId.ChatMemberName)]
        public string MemberName { get; set; }

        public static RemoveTableMemberNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveTableMemberNotification>(message);
        }
    }
}
