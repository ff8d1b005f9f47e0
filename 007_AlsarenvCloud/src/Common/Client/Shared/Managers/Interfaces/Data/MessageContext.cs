/*
 * Read-only snapshot of one message: its id, table, sender, content and time. The constructor is
 * internal, so only code in this assembly can create one.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class MessageContext
    {
        public string MessageId { get; }

        public string TableId { get; }

        public string SenderId { get; }

        public string Content { get; }

        public DateTime MessageTime { get; }

        internal MessageContext(string messageId, string tableId, string senderId, string content, DateTime messageTime)
        {
            MessageId = messageId;
            MessageTime = messageTime;
            TableId = tableId;
            SenderId = senderId;
            Content = content;
        }
    }
}
