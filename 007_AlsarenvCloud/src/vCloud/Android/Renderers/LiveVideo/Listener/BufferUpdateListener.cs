/*
 * Buffering-update callback that VideoPlayerView registers on the live player; it ignores every
 * buffering update.
 */
using Com.Zenvalor.Neliveplayer.Sdk;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    internal class BufferUpdateListener : Java.Lang.Object, NELivePlayer.IOnBufferingUpdateListener
    {
        public void OnBufferingUpdate(NELivePlayer p0, int p1)
        {
          
        }
    }
}
