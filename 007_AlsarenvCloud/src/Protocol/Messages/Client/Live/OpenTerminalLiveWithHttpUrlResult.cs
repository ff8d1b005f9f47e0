/*
 * Open-live result carrying the same stream addresses, enable flags, merge flag, resolutions and
 * online status as OpenTerminalLiveResult2, plus an HttpUrl member under its own tag. The three
 * address members use three different tags: PullUrl for the terminal stream, Url for the camera
 * stream and HttpUrl for the HTTP address. TerminalStatus has an internal setter, so only this
 * assembly can assign it.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Live
{
    /// <summary>
    /// 是否打开指定终端的直播结果
    /// </summary>
    [MessageClass(LiveVideoTagId.OpenTerminalLiveWithHttpUrlResult)]
    public class OpenTerminalLiveWithHttpUrlResult : DictionaryMessage
    {
        /// <summary>
        /// 终端流地址
        /// </summary>
        [MessageMember(LiveVideoTagId.PullUrl)]
        public string TerminalUrl
        {
            // Named TerminalUrl but keyed by PullUrl; renaming the property leaves the key alone,
            // while changing the attribute moves the value to another key.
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
            // The merge flag shares its IsMergeChannel tag with the other open-live results.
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
        /// 流地址 HTTP
        /// </summary>
        [MessageMember(LiveVideoTagId.HttpUrl)]
        public string HttpUrl { get; set; }

        /// <summary>
        /// 终端在此用户下是否在线
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalOnlineStatus)]
        public TerminalOnlineStatus TerminalStatus { get; internal set; }

        /// <summary>
        /// 转换构造函数
        /// </summary>
        public static OpenTerminalLiveWithHttpUrlResult Convert(Message message)
        {
            // The resolution members read 0 and HttpUrl reads null until assigned.
            return DictionaryMessage.ConvertToMessage<OpenTerminalLiveWithHttpUrlResult>(message);
        }
    }
}
