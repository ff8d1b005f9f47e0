/*
 * Read-only snapshot of one chat message: the ids of the message, its table and its sender, plus
 * its content and time.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class MessageContext
    {
        /// <summary>
        /// 消息ID
        /// </summary>
        public string MessageId { get; }

        /// <summary>
        /// 表ID
        /// </summary>
        public string TableId { get; }

        /// <summary>
        /// 发送者ID
        /// </summary>
        public string SenderId { get; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content { get; }

        /// <summary>
        /// 消息时间
        /// </summary>
        public DateTime MessageTime { get; }

        /// <summary>
        /// Internal, so only code in this assembly can create one; all values are stored as given,
        /// without checks.
        /// </summary>
        internal MessageContext(string messageId, string tableId, string senderId, string content, DateTime messageTime)
        {
            this.MessageId = messageId;
            this.MessageTime = messageTime;
            this.TableId = tableId;
            this.SenderId = senderId;
            this.Content = content;
        }
    }
}
