/*
 * Routing effect that resolves to the platform effect registered as VCloud.SafeAreaPaddingEffect.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class SafeAreaPaddingEffect : RoutingEffect
    {
        public SafeAreaPaddingEffect() : base("VCloud.SafeAreaPaddingEffect")
        {

        }
    }
}
