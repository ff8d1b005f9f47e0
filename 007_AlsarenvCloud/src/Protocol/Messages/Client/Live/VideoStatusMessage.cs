/*
 * Status entry for one stream, as listed by OpenTerminalLiveResult and VideoInfoNotification. It
 * holds an OpenVideoStatus value, the channel details as a nested ChannelInfoMessage and the
 * terminal's login source. Its class tag VideoStatusMessage is the same tag those lists name as
 * their per-item tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 视频流状态消息
    /// </summary>
    [MessageClass(LiveVideoTagId.VideoStatusMessage)]
    public class VideoStatusMessage : DictionaryMessage
    {
        /// <summary>
        /// 通道状态
        /// </summary>
        [MessageMember(LiveVideoTagId.OpenVideoStatus)]
        public OpenVideoStatus Status
        {
            get;
            set;
        }

        /// <summary>
        /// 通道信息
        /// </summary>
        [MessageMember(LiveVideoTagId.ChannelInfoMessage)]
        public ChannelInfoMessage Channel
        {
            // A nested message object rather than a scalar, so it stays null until assigned.
            get;
            set;
        }

        /// <summary>
        /// 登录来源
        /// </summary>
        [MessageMember(LiveVideoTagId.LoginSource)]
        public LoginSource TerminalSource
        {
            // Named TerminalSource but bound to the LoginSource tag, the same key the requests
            // expose as Source.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static VideoStatusMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<VideoStatusMessage>(message);
        }
    }
}
