/*
 * Converts between device-independent units and pixels using the platform scale, which is read
 * once when the class is first used.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    internal class DisplayHelper
    {
        static readonly float Scale;
        static DisplayHelper()
        {
            // The platform manager must already be registered when this type is first touched.
            // Later scale changes are not picked up.
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Scale = platformManager.Scale;
        }

        public static float DipToPixels(float dipValue)
        {
            // Example: with Scale 2, 10 dip gives 10 * 2 + 0.5 = 20.5.
            return dipValue * Scale + 0.5f;
        }

        public static float PixelsToDip(float pxValue)
        {
            return pxValue / Scale + 0.5f;
        }
    }
}
