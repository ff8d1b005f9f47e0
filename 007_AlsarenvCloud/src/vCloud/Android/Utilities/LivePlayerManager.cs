/*
 * Android factory for live-stream objects: a player bound to a URL, a pusher that publishes video
 * for call-up talks and audio otherwise, and an RTC room. Recorder, screen and window pushers
 * throw NotSupportedException on this platform.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using vCloud.Android.Renderers.LiveVideo;
using vCloud.Android.Renderers.TX;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

namespace vCloud.Android.Utilities
{
    public class LivePlayerManager : ILivePlayManager
    {
        public event System.EventHandler<VideoFrameData> LocalVideoFrameArrived;
        public event System.EventHandler<RemoteVideoFrameData> RemoteVideoFrameArrived;

        public ILiveVideoPlayer ApplyPlayer(string liveVideoUrl)
        {
            // Each call creates a new player for the given URL.
            return new SmartPlayer(liveVideoUrl);
        }

        public ILivePusher CreatePusher(string url, string videoDeviceId, int audioDeviceId,  AudioMode audioMode, 
            LiveTalkingMode liveTalkingMode = LiveTalkingMode.CallUp)
        {
            // Any talking mode other than CallUp, the default, selects an audio-only push.
            return new SmartPublisher(url, liveTalkingMode == LiveTalkingMode.CallUp ? PushMode.Video : PushMode.Audio);
        }
        public ILivePusher CreateRecorderPusher(string url, int audioDeviceId, System.IntPtr windoAddress)
        {
            throw new System.NotSupportedException();
        }
        public IRtcRoom CreateRtcRoom()
        {
            return new NGRtcRoom();
        }
        public ILivePusher CreateScreenPusher(string url, int audioDeviceId)
        {
            throw new System.NotSupportedException();
        }

        public ILivePusher CreatWindowPusher(string url, int audioDeviceId, System.IntPtr windoAddress)
        {
            throw new System.NotSupportedException();
        }
    }
}
