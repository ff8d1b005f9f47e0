/*
 * Completion callback that VideoPlayerView registers on the live player; it ignores the end of
 * playback.
 */
using Com.Zenvalor.Neliveplayer.Sdk;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    internal class CompletionListener : Java.Lang.Object, NELivePlayer.IOnCompletionListener
    {
        public void OnCompletion(NELivePlayer p0)
        {
         
        }
    }
}
