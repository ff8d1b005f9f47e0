/*
 * Single chat message with id, sender, content, time, table and nickname, each tagged with a
 * ChatTagId key. Convert builds one from a received Message, and Clone makes a separate instance
 * from it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ChatInfoMessage)]
    public class ChatInfoMessage : DictionaryMessage, ICloneable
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

        // Members the newer client reads.
        [MessageMember(ChatTagId.NickName)]
        public string NickName { get; set; }

        public static ChatInfoMessage Convert(Message message)
        {
            return ConvertToMessage<ChatInfoMessage>(message);
        }

        /// <summary>
        /// Builds a new instance with Content, SenderId, MessageId, Time and TableId set from this
        /// one. Strings are immutable and DateTime is a value type, so changing a property on the
        /// copy leaves the original as it was.
        /// </summary>
        public object Clone()
        {
            var m = new ChatInfoMessage
            {
                Content = Content,
                SenderId = SenderId,
                MessageId = MessageId,
                Time = Time,
                TableId = TableId
            };

            return m;
        }
    }
}
