/*
 * Copies the player's new video size and sample aspect numbers into VideoPlayerView. Once both
 * dimensions are nonzero, it rescales the view to the container size it last stored.
 */
using Com.Zenvalor.Neliveplayer.Sdk;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    internal class SizeChangedListener : Java.Lang.Object, NELivePlayer.IOnVideoSizeChangedListener
    {
        private readonly VideoPlayerView _videoPlayerView;

        public SizeChangedListener(VideoPlayerView videoPlayerView)
        {
          
            _videoPlayerView = videoPlayerView;
        }

        public void OnVideoSizeChanged(NELivePlayer livePlayer, int @p1, int p2, int sarNum, int sarDen)
        {
            // Width and height are read from the player's properties; the p1 and p2 arguments are
            // not used.
            _videoPlayerView.VideoWidth = livePlayer.VideoWidth;
            _videoPlayerView.VideoHeight = livePlayer.VideoHeight;
            _videoPlayerView.PixelSarNum = sarNum;
            _videoPlayerView.PixelSarDen = sarDen;
            // With a zero dimension there is no aspect ratio to fit, so scaling waits for a later
            // call.
            if (_videoPlayerView.VideoWidth == 0 || _videoPlayerView.VideoHeight == 0)
            {
                return;
            }
            // Until SetVideoScaling has stored a positive container size, both values are zero and
            // that method returns at once.
            _videoPlayerView.SetVideoScaling(_videoPlayerView.ContainerWidth, _videoPlayerView.ContainerHeight);
        }
    }
}
