/*
 * Notification that a chat table has been joined, carrying the table id, name, master id, group
 * flag and member list. It mirrors GetChatTableResult but has no IsCourse flag and no computed
 * MasterName. Its members are held in a mutable List.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.JoinChatTableNotification)]
    internal class JoinChatTableNotification : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.TableName)]
        public string TableName { get; set; }

        [MessageMember(ChatTagId.TableMasterId)]
        public string MasterId { get; set; }

        [MessageMember(ChatTagId.IsGroup)]
        public bool IsGroup { get; set; }

        [MessageListMember(ChatTagId.ChatMembers, ChatTagId.ChatMember)]
        public List<ChatMemberMessage> Members { get; set; }

        public static JoinChatTableNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<JoinChatTableNotification>(message);
        }
    }
}
