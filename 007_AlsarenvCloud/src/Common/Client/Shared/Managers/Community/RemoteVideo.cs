/*
 * Feeds one remote participant's video. RemoteVideoFrameArrived carries frames for all users, so
 * only frames whose UserId equals ChatSubscriberId are re-raised through VideoFrameReceived. Stop
 * detaches the handler once, guarded by _stopped, and the finalizer calls Stop. Description is set
 * from GetMemberNameById, replacing the desc argument.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class RemoteVideo : ChatVideo
    {
        public RemoteVideo(string roomId, string userId, string subscriberId, bool onlyAudio=false, string desc="" ) : base(roomId, subscriberId, desc)
        {
            OnlyAudio = onlyAudio;
            Description = GetMemberNameById(roomId,subscriberId);
        }

        ~RemoteVideo()
        {
            Stop();
        }
        public override void Start(bool forceExecute = false)
        {
            // Frames come from the platform's live play manager when it offers them (IRemoteVideoFrameSource).
            if (PlatformManager?.LivePlayManager is IRemoteVideoFrameSource source)
            {
                source.RemoteVideoFrameArrived += OnRemoteVideoFrameArrived;
            }
        }

        protected virtual void OnRemoteVideoFrameArrived(object sender, RemoteVideoFrameData e)
        {
            // Frames for other users share the same event and are dropped here.
            if (e.UserId == ChatSubscriberId) OnVideoFrameReceived(sender, e.Data);
        }

        public override void Stop()
        {
            if (!_stopped)
            {
                if (PlatformManager?.LivePlayManager is IRemoteVideoFrameSource source)
                {
                    source.RemoteVideoFrameArrived -= OnRemoteVideoFrameArrived;
                }
                _stopped = true;
            }
        }
    }
}
