/*
 * Routing effect that resolves to the platform effect registered as VCloud.VideoPlayerEffect.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class VideoPlayerEffect : RoutingEffect
    {
        public VideoPlayerEffect() : base("VCloud.VideoPlayerEffect")
        {

        }
    }
}
