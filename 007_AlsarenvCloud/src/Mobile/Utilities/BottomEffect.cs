/*
 * Routing effect that resolves to the platform effect registered as VCloud.BottomEffect.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class BottomEffect : RoutingEffect
    {
        public BottomEffect() : base("VCloud.BottomEffect")
        {
        }
    }
}
