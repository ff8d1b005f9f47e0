using Com.Zenvalor.Neliveplayer.Sdk;

namespace vCloud.Android.Renderers.LiveVideo.Listener
{
    /// <summary>
    /// Seek completion is ignored.
    /// </summary>
    internal class SeekCompleteListener : Java.Lang.Object, NELivePlayer.IOnSeekCompleteListener
    {
        public void OnSeekComplete(NELivePlayer p0)
        {
           
        }
    }
}
