/*
 * Routing effect that resolves to the platform effect registered as VCloud.TitleBarEffect.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities
{
    public class TitleBarEffect : RoutingEffect
    {
        public TitleBarEffect() : base("VCloud.TitleBarEffect")
        {
        }
    }
}
