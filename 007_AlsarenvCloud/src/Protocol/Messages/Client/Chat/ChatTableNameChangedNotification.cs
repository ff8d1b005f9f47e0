/*
 * Notification that a chat table was renamed. Unlike the other table messages, it uses the
 * ChatTableId and ChatTableName tags instead of TableId and TableName.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ChatTableNameChangedNotification)]
    internal class ChatTableNameChangedNotification : DictionaryMessage
    {
        [MessageMember(ChatTagId.ChatTableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.ChatTableName)]
        public string TableName { get; set; }

        public static ChatTableNameChangedNotification Convert(Message message)
        {
            return ConvertToMessage<ChatTableNameChangedNotification>(message);
        }
    }
}
