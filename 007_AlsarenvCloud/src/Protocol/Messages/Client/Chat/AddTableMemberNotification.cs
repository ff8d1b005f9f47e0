/*
 * Notification naming a member added to a chat table. It has four string properties, each bound by
 * a MessageMember attribute to a ChatTagId key, and a static Convert that turns a received Message
 * into this type.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.AddTableMemberNotification)]
    internal class AddTableMemberNotification : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.ChatMemberId)]
        public string MemberId { get; set; }

        [MessageMember(ChatTagId.ChatMemberName)]
        public string MemberName { get; set; }

        [MessageMember(ChatTagId.ChatMemberNickName)]
        public string MemberNickName { get; set; }

        public static AddTableMemberNotification Convert(Message message)
        {
            return ConvertToMessage<AddTableMemberNotification>(message);
        }
    }
}
