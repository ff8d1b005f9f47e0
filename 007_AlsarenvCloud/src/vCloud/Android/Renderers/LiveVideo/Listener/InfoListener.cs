/*
 * Info callback for the live player that ignores every event and always returns true.
 */
using Com.Zenvalor.Neliveplayer.Sdk;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    internal class InfoListener : Java.Lang.Object, NELivePlayer.IOnInfoListener
    {
        public bool OnInfo(NELivePlayer p0, int p1, int p2)
        {
            return true;
        }
    }
}
