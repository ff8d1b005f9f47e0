using System;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    /// <summary>
    /// 机卡直播播放器
    /// </summary>
    public interface IUsLivePlayer
    {
        /// <summary>
        /// 终端码流数据帧异步接收事件
        /// </summary>
        event EventHandler<VideoFrameData> TerminalFrameDataReceived;
        /// <summary>
        /// 摄像头数据帧异步接收事件
        /// </summary>
        event EventHandler<VideoFrameData> CameraFrameDataReceived;
        /// <summary>
        /// 终端视频传输状态改变事件  (原先直播状态事件)
        /// </summary>
        event EventHandler<LiveStatusData> TerminalVideoStatusChanged;
        /// <summary>
        /// 摄像头视频传输状态改变事件   (原先直播状态事件)
        /// </summary>
        event EventHandler<LiveStatusData> CameraVideoStatusChanged;
        /// <summary>
        /// 直播是否正常
        /// </summary>
        bool IsLive { get; set; }
        /// <summary>
        /// 刷新事件类型
        /// </summary>
        event EventHandler<RefreshStatus> RefreshCaseHappend;
        /// <summary>
        /// 当前终端信息
        /// </summary>
        TerminalInfo Terminal { get; }

        /// <summary>
        /// 功能点来源
        /// </summary>
        FeatureSource FeatureSource { get; }
    }
}
