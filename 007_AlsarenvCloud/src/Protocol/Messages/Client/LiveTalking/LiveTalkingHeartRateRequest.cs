/*
 * Heartbeat message for a live talk carrying the account and conversation keys. With no access
 * modifier it is internal to this assembly. It derives from DictionaryMessage rather than
 * ClientRequestMessage like the other requests.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// 即时通话心跳请求
    /// </summary>
    [MessageClass(LiveTalkingTagId.LiveTalkingHeartRateRequest)]
    class LiveTalkingHeartRateRequest : DictionaryMessage
    {
        /// <summary>
        /// 账号主键
        /// </summary>
        [MessageMember(LiveTalkingTagId.AccountId)]
        public string AccountId
        {
            get;
            set;
        }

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
        /// 转换构造函数
        /// </summary>
        public static LiveTalkingHeartRateRequest Convert(Message message)
        {
            // Convert is public, but since the class is internal it can only be called from within
            // this assembly.
            return DictionaryMessage.ConvertToMessage<LiveTalkingHeartRateRequest>(message);
        }
    }
}
