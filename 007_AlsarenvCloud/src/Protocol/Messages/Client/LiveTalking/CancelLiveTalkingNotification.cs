/*
 * Notification that a live-talk request was cancelled, naming the conversation, the sender and
 * whether the sender has already left the talk. Convert builds it from a raw Message through
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 取消即时通话请求通知
    /// </summary>
    [MessageClass(LiveTalkingTagId.CancelLiveTalkingNotification)]
    public class CancelLiveTalkingNotification : DictionaryMessage
    {
        /// <summary>
        /// 会话主键
        /// </summary>
        [MessageMember(LiveTalkingTagId.ChatTableId)]
        public string ChatTableId
        {
            get;
            set;
        }

        /// <summary>
        /// 发送人是否已经退出即时通话
        /// </summary>
        [MessageMember(LiveTalkingTagId.IsSenderOffLine)]
        public bool IsSenderOffline
        {
            // The property IsSenderOffline is bound to the tag spelled IsSenderOffLine; the
            // capital L belongs to the tag name, and the flag reads false until assigned.
            get;
            set;
        }

        /// <summary>
        /// 发送人用户主键
        /// </summary>
        [MessageMember(LiveTalkingTagId.SenderId)]
        public string SenderId
        {
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static CancelLiveTalkingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelLiveTalkingNotification>(message);
        }
    }
}
