/*
 * When the live player finishes async preparation, this starts playback and tells VideoPlayerView
 * to clear its switching flag and retry count. It then reports Success, but only when a view model
 * was supplied.
 */
using Com.Zenvalor.Neliveplayer.Sdk;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    internal class PreparedListener : Java.Lang.Object, NELivePlayer.IOnPreparedListener
    {
        private readonly ILiveVideoViewModel _liveViewModel;
        private readonly VideoPlayerView _videoPlayerView;

        public PreparedListener(ILiveVideoViewModel liveVideoViewModel, VideoPlayerView videoPlayerView)
        {
            _liveViewModel = liveVideoViewModel;
            _videoPlayerView = videoPlayerView;
        }

        public void OnPrepared(NELivePlayer livePlayer)
        {
            Logger.WriteLineError("Prepare live player");
            livePlayer.Start();
            // Clearing the switch and retry state here lets RetryPlayer act on the next error, and
            // it restores that method's full retry allowance.
            _videoPlayerView.SetSwitchingState();
            // This is the view model captured at construction, so CloseVideo clearing the view's
            // own field does not null it here.
            if (_liveViewModel != null)
            {
                _liveViewModel.VideoStatus = ActivatorStatus.Success;
                Logger.WriteLineError("Prepare Success");
            }
        }
    }
}
