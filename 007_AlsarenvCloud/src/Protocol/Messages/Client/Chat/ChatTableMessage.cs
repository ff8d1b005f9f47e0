/*
 * Chat table description with id, name, master id, group and course flags, and a member list of
 * ChatMemberMessage items. MasterName is computed from that list instead of being carried as its
 * own field.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ChatTableMessage)]
    internal class ChatTableMessage : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.TableName)]
        public string TableName { get; set; }

        [MessageMember(ChatTagId.TableMasterId)]
        public string MasterId { get; set; }

        /// <summary>
        /// Searches Members for the first entry whose MemberId equals MasterId and returns that
        /// entry's name. For example, members a and b with MasterId b give b's name. First throws
        /// if no member matches, and this property has no MessageMember tag.
        /// </summary>
        public string MasterName => Members.First(x => x.MemberId == MasterId).MemberName;

        [MessageMember(ChatTagId.IsGroup)]
        public bool IsGroup { get; set; }

        [MessageMember(ChatTagId.IsCourse)]
        public bool IsCourse { get; set; }

        [MessageListMember(ChatTagId.ChatMembers, ChatTagId.ChatMember)]
        public IReadOnlyList<ChatMemberMessage> Members { get; set; }

        public static ChatTableMessage Convert(Message message)
        {
            return ConvertToMessage<ChatTableMessage>(message);
        }
    }
}
