using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;
using System;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Supplies players and pushers for live video; every pusher it creates is an ILivePusher,
    /// which is IDisposable, so the caller owns disposal.
    /// </summary>
    public interface ILivePlayManager
    {
        /// <summary>
        /// Returns a player bound to the given live URL; the address can later be changed through
        /// ILiveVideoPlayer.SwitchUrl.
        /// </summary>
        ILiveVideoPlayer ApplyPlayer(string liveVideoUrl);

        /// <summary>
        /// 创建推流
        /// </summary>
        /// <param name="url"></param>
        /// <param name="videoDeviceId"></param>
        /// <param name="audioDeviceId"></param>
        /// <param name="audioMode"></param>
        /// <returns></returns>
        ILivePusher CreatePusher(string url, string videoDeviceId, int audioDeviceId, AudioMode audioMode, LiveTalkingMode liveTalkingMode = LiveTalkingMode.Speech);

        /// <summary>
        /// 获取RTC服务入口
        /// </summary>
        /// <returns></returns>
        IRtcRoom CreateRtcRoom();

        /// <summary>
        /// 创建画面推流
        /// </summary>
        /// <param name="url"></param>
        /// <param name="audioDeviceId"></param>
        /// <param name="windoAddress"></param>
        /// <returns></returns>
        ILivePusher CreatWindowPusher(string url, int audioDeviceId, IntPtr windoAddress);

        /// <summary>
        /// 创建屏幕推流
        /// </summary>
        /// <param name="url"></param>
        /// <param name="audioDeviceId"></param>
        /// <returns></returns>
        ILivePusher CreateScreenPusher(string url, int audioDeviceId);
        /// <summary>
        /// Takes a window handle like the window pusher, but returns a pusher meant for recording;
        /// the handle is passed as a raw IntPtr, so it must stay valid while the pusher runs.
        /// </summary>
        ILivePusher CreateRecorderPusher(string url, int audioDeviceId, IntPtr windoAddress);
    }
}
