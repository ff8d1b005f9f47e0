/*
 * Client request to accept a live talk, naming the conversation only by its ChatTableId. It
 * derives from ClientRequestMessage, and Convert builds it from a raw Message through the shared
 * converter.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 接受即时通话请求
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptLiveTalkingRequest)]
    public class AcceptLiveTalkingRequest : ClientRequestMessage
    {
        /// <summary>
        /// 会话主键
        /// </summary>
        [MessageMember(LiveTalkingTagId.ChatTableId)]
        public string ChatTableId
        {
            // ChatTableId is the only member, so this key alone tells which conversation is
            // accepted.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static AcceptLiveTalkingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptLiveTalkingRequest>(message);
        }
    }
}
