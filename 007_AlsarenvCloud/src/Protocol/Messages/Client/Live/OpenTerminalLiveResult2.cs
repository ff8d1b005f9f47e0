/*
 * Second open-live result. Instead of per-stream status entries it returns the terminal and camera
 * stream addresses, the two live-enable flags, the merge flag, both resolutions and the terminal's
 * online status for the user. Each member maps to a LiveVideoTagId key, and Convert builds the
 * object from a raw Message. TerminalStatus has an internal setter, so only code in this assembly
 * can assign it.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播结果

    /// </summary>
    [MessageClass(LiveVideoTagId.OpenTerminalLiveResult2)]
    public class OpenTerminalLiveResult2 : DictionaryMessage
    {
        /// <summary>
        /// 终端流地址
        /// </summary>
        [MessageMember(LiveVideoTagId.PullUrl)]
        public string TerminalUrl
        {
            // TerminalUrl is keyed by PullUrl and CameraUrl below by Url; the names do not match
            // the tags, so keep the attributes as they are when renaming.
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
            // Uses the same IsMergeChannel tag as LiveTerminalInfoMessage3, so the terminal list
            // and this result report merging under one key.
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
        /// 转换构造函数

        /// </summary>
        public static OpenTerminalLiveResult2 Convert(Message message)
        {
            // The four resolution members are plain ints with no range check and read 0 until
            // assigned.
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveResult2>(message);
        }
    }
}
