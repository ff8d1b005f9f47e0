/*
 * Chat message that failed, with the same five tagged fields as ChatInfoMessage (id, sender,
 * content, time and table) but no nickname and no Clone. Convert reads one from a received
 * Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.FailedMessage)]
    internal class FailedMessage : DictionaryMessage
    {
        [MessageMember(ChatTagId.MessageId)]
        public string MessageId { get; set; }

        [MessageMember(ChatTagId.SenderId)]
        public string SenderId { get; set; }

        [MessageMember(ChatTagId.MessageContent)]
        public string Content { get; set; }

        [MessageMember(ChatTagId.MessageTime)]
        public DateTime Time { get; set; }

        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        public static FailedMessage Convert(Message message)
        {
            return ConvertToMessage<FailedMessage>(message);
        }
    }
}
