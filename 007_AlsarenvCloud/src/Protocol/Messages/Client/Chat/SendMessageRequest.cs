/*
 * Public client request that sends chat content to a table and names the sender; Convert maps a
 * received Message onto its tagged strings.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.SendMessage)]
    public class SendMessageRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        /// <summary>
        /// This request carries no message id or time; SendMessageResult holds those two fields.
        /// </summary>
        [MessageMember(ChatTagId.SenderId)]
        public string SenderId { get; set; }

        [MessageMember(ChatTagId.MessageContent)]
        public string Content { get; set; }

        // Members the newer client reads.
        [MessageMember(ChatTagId.NickName)]
        public string NickName { get; set; }

        public static SendMessageRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SendMessageRequest>(message);
        }
    }
}
