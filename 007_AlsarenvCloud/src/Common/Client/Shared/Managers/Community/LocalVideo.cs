/*
 * Feeds the local user's own picture. Start subscribes to LocalVideoFrameArrived when the
 * platform's live play manager implements IRemoteVideoFrameSource and re-raises every frame, with
 * no user-id filter. Stop unsubscribes once, and the finalizer calls Stop. Description is replaced
 * by the resolved member name.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class LocalVideo: ChatVideo
    {
        public LocalVideo(string roomId, string subscriberId, bool onlyAudio=false, string desc="") : base(roomId, subscriberId,desc)
        {
            OnlyAudio = onlyAudio;
            Description=GetMemberNameById(roomId,subscriberId);
        }

        ~LocalVideo()
        {
            Stop();
        }
        public override void Start(bool forceExecute = false)
        {
            if (PlatformManager?.LivePlayManager is IRemoteVideoFrameSource source)
                source.LocalVideoFrameArrived += OnVideoFrameReceived;
        }

        public override void Stop()
        {
            if(!_stopped)
            {
                if(PlatformManager?.LivePlayManager is IRemoteVideoFrameSource source)
                {
                    source.LocalVideoFrameArrived-=OnVideoFrameReceived;
                }
                _stopped = true;
            }
        }
    }
}
