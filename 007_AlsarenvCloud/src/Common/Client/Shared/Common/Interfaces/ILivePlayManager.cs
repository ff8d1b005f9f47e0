using System;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// Manages live players and video chat. Local frames and remote frames arrive on separate
    /// events.
    /// </summary>
    public interface ILivePlayManager
    {
        /// <summary>
        /// 本地的视频数据完成事件
        /// </summary>
        event EventHandler<VideoFrameData> LocalVideoFrameArrived;

        /// <summary>
        /// Carries frames from the remote party during a registered chat.
        /// </summary>
        event EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;

        /// <summary>
        /// 申请一个播放器
        /// </summary>
        /// <param name="liveVideoUrl"></param>
        /// <returns></returns>
        ILiveVideoPlayer ApplyPlayer(string liveVideoUrl);

        /// <summary>
        /// 注册视频聊天
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="isChat"></param>
        /// <param name="userSign"></param>
        /// <param name="onlyAudio"></param>
        void RegisterChatVideo(string roomId, bool isChat, string userSign, bool onlyAudio = false);

        /// <summary>
        /// 反注册视频聊天
        /// </summary>
        void UnRegisterChatVideo();
    }
}
