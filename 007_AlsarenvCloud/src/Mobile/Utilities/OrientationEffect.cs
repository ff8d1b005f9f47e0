/*
 * Routing effect that resolves to the platform effect registered as VCloud.OrientationEffect.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class OrientationEffect : RoutingEffect
    {
        public OrientationEffect() : base("VCloud.OrientationEffect")
        {

        }
    }
}
