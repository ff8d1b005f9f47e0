/*
 * Notification of an incoming chat message, carrying the table id, message id, sender and receiver
 * ids, content and time. Id is bound to the MessageId tag and Time to the MessageTime tag.
 * SendMessageResult uses the same two tags for its id and time.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ReceiveMessageNotification)]
    internal class ReceiveMessageNotification : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.MessageId)]
        public string Id { get; set; }

        [MessageMember(ChatTagId.SenderId)]
        public string SenderId { get; set; }

        [MessageMember(ChatTagId.ReceiverId)]
        public string ReceiverId { get; set; }

        [MessageMember(ChatTagId.MessageContent)]
        public string Content { get; set; }

        [MessageMember(ChatTagId.MessageTime)]
        public DateTime Time { get; set; }

        public static ReceiveMessageNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ReceiveMessageNotification>(message);
        }
    }
}
