/*
 * Result of an open-live request: the terminal key plus the per-stream VideoStatusMessage entries.
 * The list is declared with MessageListMember, which names both the list tag and the per-item tag,
 * and VideoInfoNotification uses the same pair.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播结果
    /// </summary>
    [MessageClass(LiveVideoTagId.OpenTerminalLiveResult)]
    public class OpenTerminalLiveResult : DictionaryMessage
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
            // Typed only as IEnumerable and null until assigned, so check for null and do not
            // assume it can be indexed or counted cheaply.
            get;
            set;
        }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static OpenTerminalLiveResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveResult>(message);
        }
    }
}
