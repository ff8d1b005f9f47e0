/*
 * Third open-live request, registered under OpenTerminalLive3. It holds the five members of
 * version 2 plus a RoomId naming the conversation room. Convert builds it from a raw Message
 * through the shared DictionaryMessage converter.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播

    /// </summary>
    [MessageClass(LiveVideoTagId.OpenTerminalLive3)]
    public class OpenTerminalLiveRequest3 : ClientRequestMessage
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
            // The feature source and login source are two separate enums under separate tags, so a
            // request can set one without the other.
            get;
            set;
        }
        /// <summary>
        /// RoomId below uses the same RoomId tag that OpenTerminalLiveResult3 uses for its RTC room
        /// ID; both MessageId and RoomId stay null until assigned.
        /// </summary>
        [MessageMember(LiveVideoTagId.MessageId)]
        public string MessageId { get; set; }

        /// <summary>
        /// 会话房间ID
        /// </summary>
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }
        /// <summary>
        /// 转换构造函数

        /// </summary>
        public static OpenTerminalLiveRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveRequest3>(message);
        }
    }
}
