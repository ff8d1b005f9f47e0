/*
 * Notification that a live-talk request was accepted, wrapping that request as a nested
 * LiveTalkingMessage under the LiveTalkingTagId key of the same name. Convert builds it from a raw
 * Message, and the nested object is null until assigned.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 接受即时通话请求通知
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptLiveTalkingNotification)]
    public class AcceptLiveTalkingNotification : DictionaryMessage
    {
        /// <summary>
        /// 即时通话请求对象
        /// </summary>
        [MessageMember(LiveTalkingTagId.LiveTalkingMessage)]
        public LiveTalkingMessage LiveTalkingMessage
        {
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static AcceptLiveTalkingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptLiveTalkingNotification>(message);
        }
    }
}
