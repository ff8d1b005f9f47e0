/*
 * Notification carrying a terminal's key and its per-stream status list. It has the same members
 * and list tags as OpenTerminalLiveResult and differs only in its VideoInfoNotification class tag,
 * so one VideoStatusMessage type serves both.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 视频流状态通知消息
    /// </summary>
    [MessageClass(LiveVideoTagId.VideoInfoNotification)]
    public class VideoInfoNotification : DictionaryMessage
    {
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
        /// 终端视频流状态集
        /// </summary>
        [MessageListMember(LiveVideoTagId.VideoStatusMessages, LiveVideoTagId.VideoStatusMessage)]
        public IEnumerable<VideoStatusMessage> VideoStatusMessages
        {
            // Declared with MessageListMember, which gives the list tag and the per-item tag; it
            // is null until assigned.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static VideoInfoNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<VideoInfoNotification>(message);
        }
    }
}
