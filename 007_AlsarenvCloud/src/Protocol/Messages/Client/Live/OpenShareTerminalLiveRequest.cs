/*
 * Request derived from ClientRequestMessage that asks to open a terminal's live view for a sharing
 * user. Its four members map to the UserId, TerminalId, MessageId and LoginSource tags, and
 * Convert builds it from a raw Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播
    /// </summary>
    [MessageClass(LiveVideoTagId.OpenShareTerminalLiveRequest)]
    public class OpenShareTerminalLiveRequest : ClientRequestMessage
    {
        /// <summary>
        /// 分享人用户主键
        /// </summary>
        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 终端主键
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId
        {
            get;
            set;
        }

        /// <summary>
        /// 消息ID
        /// </summary>
        [MessageMember(LiveVideoTagId.MessageId)]
        public string MessageId
        {
            // The MessageId tag here is the same key that OpenTerminalLiveRequest2 and
            // OpenTerminalLiveRequest3 use.
            get;
            set;
        }

        /// <summary>
        /// 登录来源

        /// </summary>
        [MessageMember(LiveVideoTagId.LoginSource)]

        public LoginSource Source
        {
            // Named Source but bound to the LoginSource tag, so renaming the property leaves its
            // key unchanged.
            get;
            set;
        }
        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static OpenShareTerminalLiveRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OpenShareTerminalLiveRequest>(message);
        }
    }
}
