/*
 * Reply to table creation with the new table's id, name and group flag. It uses the same tags as
 * ChatTableMessage for those three fields.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.CreateChatTableResult)]
    internal class CreateChatTableResult : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.TableName)]
        public string TableName { get; set; }

        [MessageMember(ChatTagId.IsGroup)]
        public bool IsGroup { get; set; }

        public static CreateChatTableResult Convert(Message message)
        {
            return ConvertToMessage<CreateChatTableResult>(message);
        }
    }
}
