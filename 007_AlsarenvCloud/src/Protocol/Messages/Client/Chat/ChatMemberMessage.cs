/*
 * One member of a chat table: id, name, nickname and a small avatar as a byte array, each tagged
 * with a ChatTagId key.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    /// <summary>
    /// The class tag ChatTagId.ChatMember is the same item tag that ChatTableMessage.Members names,
    /// so objects of this type make up that list.
    /// </summary>
    [MessageClass(ChatTagId.ChatMember)]
    internal class ChatMemberMessage : DictionaryMessage
    {
        [MessageMember(ChatTagId.ChatMemberId)]
        public string MemberId { get; set; }

        [MessageMember(ChatTagId.ChatMemberName)]
        public string MemberName { get; set; }

        [MessageMember(ChatTagId.ChatMemberNickName)]
        public string MemberNickName { get; set; }

        [MessageMember(ChatTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }

        public static ChatMemberMessage Convert(Message message)
        {
            return ConvertToMessage<ChatMemberMessage>(message);
        }
    }
}
