/*
 * Creates the Community plugin and gives it a new ChatPageViewModel as its view model.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community
{
    public class CommunityPlugin : ClientPlugin
    {
        public CommunityPlugin() : base(PluginType.Community)
        {
            ViewModel = new ChatPageViewModel();
        }
    }
}
