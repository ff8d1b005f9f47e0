/*
 * Third open-live result: all the members of OpenTerminalLiveResult2 plus the RTC call state,
 * which is whether a call is running, its room ID and its member names. The member list uses
 * MessageListMember with the Memebers list tag and the MemeberName item tag, and IReadOnlyList
 * gives callers indexed, read-only access. TerminalStatus keeps an internal setter, so only this
 * assembly can assign it.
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
    [MessageClass(LiveVideoTagId.OpenTerminalLiveResult3)]
    public class OpenTerminalLiveResult3 : DictionaryMessage
    {
        /// <summary>
        /// 终端流地址
        /// </summary>
        [MessageMember(LiveVideoTagId.PullUrl)]
        public string TerminalUrl
        {
            // Keyed by PullUrl while CameraUrl uses Url, the same mapping as
            // OpenTerminalLiveResult2.
            get;
            set;
        }
        /// <summary>
        /// 摄像头流地址
        /// </summary>
        [MessageMember(LiveVideoTagId.Url)]
        public string CameraUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 本机视频直播功能是否启用
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 摄像头视频直播功能是否启用
        /// </summary>
        [MessageMember(LiveVideoTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 是否支持混流

        /// </summary>

        [MessageMember(LiveVideoTagId.IsMergeChannel)]

        public bool IsMergeChannel
        {
            // The merge flag and the resolutions below keep the same tags as in version 2, so a
            // reader of either version finds them under the same keys.
            get;
            set;
        }

        /// <summary>
        /// 本机视频宽度
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        /// <summary>
        /// 本机视频高度
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        /// <summary>
        /// 摄像头宽度

        /// </summary>
        [MessageMember(LiveVideoTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        /// <summary>
        /// 摄像头高度

        /// </summary>
        [MessageMember(LiveVideoTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        /// <summary>
        /// 终端在此用户下是否在线
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalOnlineStatus)]
        public TerminalOnlineStatus TerminalStatus { get; internal set; }
        /// <summary>
        /// RTC是否正在视频通话
        /// </summary>
        [MessageMember(LiveVideoTagId.IsRtcLiving)]
        public bool IsRtcLiving { get; set; }

        /// <summary>
        /// RTC会话房间ID 
        /// </summary>
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// RTC成员
        /// </summary>
        [MessageListMember(LiveVideoTagId.Memebers, LiveVideoTagId.MemeberName)]
        public IReadOnlyList<string> Memebers { get; set; }

        /// <summary>

        /// 转换构造函数

        /// </summary>
        public static OpenTerminalLiveResult3 Convert(Message message)
        {
            // IsRtcLiving reads false and RoomId and Memebers read null until assigned, so check
            // Memebers for null before indexing it.
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveResult3>(message);
        }
    }
}
