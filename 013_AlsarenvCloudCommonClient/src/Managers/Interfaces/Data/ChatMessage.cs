/*
 * Abstract immutable base for chat messages: id, chat table id, sender, raw content, time and self
 * flag are set once by the protected constructor. The text, image, audio and video subclasses add
 * their own payload fields and forward these six values unchanged.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 聊天消息基类
    /// </summary>
    public abstract class ChatMessage : IChatMessage, IClientModel
    {
        /// <summary>
        /// 聊天会话ID
        /// </summary>
        public string TableId { get; }

        /// <summary>
        /// 消息ID
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// 发送人
        /// </summary>
        public string SenderId { get; }

        /// <summary>
        /// 消息正文
        /// </summary>
        public string Content { get; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time { get; }

        /// <summary>
        /// 是否本人
        /// </summary>
        public bool IsFromSelf { get; }

        /// <summary>
        /// Stores the arguments as given without validation, so null ids or content stay null.
        /// </summary>
        protected ChatMessage(string id,string tableId,string senderId, string content ,DateTime time,bool isFromSelf)
        {
            Id = id;
            TableId= tableId;
            SenderId = senderId;
            Content = content;
            Time = time;
            IsFromSelf = isFromSelf;
        }
    }
}
