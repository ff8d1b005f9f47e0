/*
 * Creates an Android SmartPublisher for a URL, using the push mode carried by the configuration.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Training;
using vCloud.Android.Renderers.LiveVideo;

namespace vCloud.Android.Utilities
{
    public class PushHelper : IPushHelper
    {
        public ILivePusher CreatePusher(SmartPushConfiguration pushConfiguration, string url)
        {
            return new SmartPublisher(url, pushConfiguration.PushMode);
        }
    }
}
