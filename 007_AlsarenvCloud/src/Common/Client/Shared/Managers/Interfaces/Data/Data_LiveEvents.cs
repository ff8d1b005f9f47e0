/*
 * Result objects for playing a terminal's live video: the base reports online status, success and
 * channel data, and the share variant adds whether the share had timed out.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Messages.Client.Live;


 
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 播放终端直播视频返回结果
    /// </summary>
    public class PlayTerminalVideoResult
    {
        /// <summary>
        /// channelDatas defaults to null; it goes into ChannelDatass, which is get-only, while the
        /// status and success flags stay settable after construction.
        /// </summary>
        public PlayTerminalVideoResult(TerminalOnlineStatus terminalOnlineStatus, bool status, LiveChannelDatas channelDatas = null)
        {
            TerminalOnlineStatus = terminalOnlineStatus;
            Status = status;
            ChannelDatass = channelDatas;
        }

        /// <summary> 终端在线状态 </summary>
        public TerminalOnlineStatus TerminalOnlineStatus { get; set; }
        /// <summary> 播放是否成功 </summary>
        public bool Status { get; set; }

        /// <summary>
        /// 通道数据，在终端离线状态直接返回null
        /// 如果终端在线，摄像机不在线，该参数不包含摄像机通道
        /// 如果终端在线，摄像机在线，该参数包含摄像机通道
        /// </summary>
        public LiveChannelDatas ChannelDatass { get; }

    }
    /// <summary>
    /// 播放终端共享视频返回结果
    /// </summary>
    public class PlayShareTerminalVideoResult : PlayTerminalVideoResult
    {
        /// <summary>
        /// Hands the shared fields to the base constructor before setting IsTimeOut.
        /// </summary>
        public PlayShareTerminalVideoResult(bool isTimeOut, TerminalOnlineStatus terminalOnlineStatus, bool status, LiveChannelDatas channelDatas = null)
            : base(terminalOnlineStatus, status, channelDatas)
        {
            IsTimeOut = isTimeOut;
        }

        /// <summary> 分享是否超时 </summary>
        public bool IsTimeOut { set; get; }
    }
}
