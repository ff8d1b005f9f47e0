/*
 * Registers the community plugin under PluginType.Community, with a new chat page view model as
 * its view model.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Hotkeys;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community
{
    internal class CommunityPlugin : ClientPlugin
    {
        public CommunityPlugin() : base(PluginType.Community)
        {
            ViewModel = new ChatPageViewModel();
        }
    }
}
