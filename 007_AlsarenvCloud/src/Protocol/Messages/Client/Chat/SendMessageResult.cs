/*
 * Reply to a sent chat message, holding its MessageId and Time under the same tags that
 * ReceiveMessageNotification uses for its Id and Time.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.SendMessageResult)]
    internal class SendMessageResult : DictionaryMessage
    {
        [MessageMember(ChatTagId.MessageId)]
        public string MessageId { get; set; }

        [MessageMember(ChatTagId.MessageTime)]
        public DateTime Time { get; set; }

        public static SendMessageResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SendMessageResult>(message);
        }
    }
}
