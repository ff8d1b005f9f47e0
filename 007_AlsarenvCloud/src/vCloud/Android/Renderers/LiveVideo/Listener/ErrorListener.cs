/*
 * Handles live player errors by logging both codes, then asking VideoPlayerView to retry once with
 * the status set to Loading. A second error in a row resets the counter and reports Fail.
 */
using Com.Zenvalor.Neliveplayer.Sdk;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    internal class ErrorListener : Java.Lang.Object, NELivePlayer.IOnErrorListener
    {
        private readonly ILiveVideoViewModel _liveViewModel;
        private readonly VideoPlayerView _videoPlayerView;
        private int _retryCount;

        public ErrorListener(ILiveVideoViewModel liveVideoViewModel,VideoPlayerView videoPlayerView)
        {
            _liveViewModel = liveVideoViewModel;
            _videoPlayerView = videoPlayerView;
        }

        public bool OnError(NELivePlayer p0, int p1, int p2)
        {
            Logger.WriteLineError($"Play video fail:{p1},extra：{p2}");
            // The counter alternates 0, 1, 0: the first error retries, the second marks Fail and
            // resets, and a third error retries again. VideoPlayerView keeps its own separate
            // retry limit.
            if (_retryCount < 1)
            {
                _retryCount++;
                _liveViewModel.VideoStatus = ActivatorStatus.Loading;
                // RetryPlayer can return without retrying, for example while a URL switch is in
                // progress, after CloseVideo, or with no path. In that case the status set just
                // above stays Loading.
                _videoPlayerView.RetryPlayer();
            }
            else
            {
                _retryCount = 0;
                _liveViewModel.VideoStatus = ActivatorStatus.Fail;
            }
            return true;
        }
    }
}
