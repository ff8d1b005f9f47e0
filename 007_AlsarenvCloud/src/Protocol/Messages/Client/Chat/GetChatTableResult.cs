/*
 * Reply describing one chat table: its id, name and master id, its group and course flags, and its
 * member list. MasterName is not sent; it is computed by looking up the master among Members.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatTableResult)]
    internal class GetChatTableResult : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.TableName)]
        public string TableName { get; set; }

        [MessageMember(ChatTagId.TableMasterId)]
        public string MasterId { get; set; }

        /// <summary>
        /// Returns null when Members is null; otherwise First throws InvalidOperationException if
        /// no member's MemberId equals MasterId. For example, with members A and B and MasterId
        /// equal to B's id, it returns B's MemberName.
        /// </summary>
        public string MasterName => Members?.First(x => x.MemberId == MasterId).MemberName;

        [MessageMember(ChatTagId.IsGroup)]
        public bool IsGroup { get; set; }

        [MessageMember(ChatTagId.IsCourse)]
        public bool IsCourse { get; set; }

        [MessageListMember(ChatTagId.ChatMembers, ChatTagId.ChatMember)]
        public IReadOnlyList<ChatMemberMessage> Members { get; set; }

        public static GetChatTableResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetChatTableResult>(message);
        }
    }
}
