/*
 * Factory that builds a live pusher from a push configuration and a screen push URL.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    public interface IPushHelper
    {
        ILivePusher CreatePusher(SmartPushConfiguration currentPushConfiguration, string screenLivePushUrl);
    }
}
