/*
 * Client request to cancel a live talk, naming the conversation and the sender. Its ChatTableId
 * and SenderId tags are the same keys that CancelLiveTalkingNotification uses.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 取消即时通话请
    /// </summary>
    [MessageClass(LiveTalkingTagId.CancelLiveTalkingRequest)]
    public class CancelLiveTalkingRequest : ClientRequestMessage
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
        /// 发送者主键
        /// </summary>
        [MessageMember(LiveTalkingTagId.SenderId)]
        public string SenderId
        {
            // SenderId is a string and stays null until set.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static CancelLiveTalkingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelLiveTalkingRequest>(message);
        }
    }
}
