using Alsaren.vCloud.Protocol.Messages.Client.Live;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// 打开终端直播的结果数据类
    /// </summary>
    public class OpenTerminalLiveResultData
    {
        /// <summary>
        /// 终端在线状态
        /// </summary>
        public TerminalOnlineStatus TerminalStatus { get; set; }

        /// <summary>
        /// 终端播放url
        /// </summary>
        public string TerminalUrl { get; set; }

        /// <summary>
        /// 摄像头播放url
        /// </summary>
        public string CameraUrl { get; set; }

        /// <summary>
        /// 终端视频是否可用
        /// </summary>
        public bool TerminalLiveEnabled { get; set; }
        /// <summary>
        /// 摄像头视频是否可用
        /// </summary>
        public bool CameraLiveEnabled { get; set; }
        /// <summary>
        /// 是否有分享
        /// </summary>
        public bool IsMergeChannel { get; set; }
        /// <summary>
        /// 终端视频宽度
        /// </summary>
        public int TerminalWidth { get; set; }

        /// <summary>
        /// 终端视频高度
        /// </summary>
        public int TerminalHeight { get; set; }

        /// <summary>
        /// 摄像头视频宽度
        /// </summary>
        public int CameraWidth { get; set; }

        /// <summary>
        /// 摄像头视频高度
        /// </summary>
        public int CameraHeight { get; set; }
        /// <summary>
        /// 分享超时
        /// </summary>
        public bool ShareTerminalVideoExpired { get; set; }

        /// <summary>
        ///  当前终端音视频通话信息
        /// </summary>
        public RtcChatTerminalLivingInfo RtcChatTerminalInfo { get; set; }
    }
}
