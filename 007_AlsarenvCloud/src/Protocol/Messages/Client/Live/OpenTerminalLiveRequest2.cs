/*
 * Second open-live request, registered under the OpenTerminalLive2 class tag. It keeps the user,
 * terminal and login source and adds a FeatureSource and a MessageId.
 * OpenTerminalLiveWithHttpUrlRequest declares the same five members with the same tags, so the
 * class tag alone tells the two apart.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播

    /// </summary>
    [MessageClass(LiveVideoTagId.OpenTerminalLive2)]
    public class OpenTerminalLiveRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// 用户主键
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
        /// 登录来源
        /// </summary>
        [MessageMember(LiveVideoTagId.LoginSource)]
        public LoginSource Source
        {
            get;
            set;
        }


        /// <summary>

        /// 功能来源
        /// </summary>
        [MessageMember(LiveVideoTagId.FeatureSource)]
        public FeatureSource FeatureSource
        {
            // FeatureSource is an enum under its own tag, kept apart from the LoginSource tag that
            // fills Source.
            get;
            set;
        }
        /// <summary>
        /// MessageId has no summary of its own; it uses the same MessageId tag as the share request
        /// and stays null until set.
        /// </summary>
        [MessageMember(LiveVideoTagId.MessageId)]
        public string MessageId { get; set; }
        /// <summary>
        /// 转换构造函数

        /// </summary>
        public static OpenTerminalLiveRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveRequest2>(message);
        }
    }
}
