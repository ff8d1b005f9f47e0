/*
 * Client plugin of type PluginType.Teaching whose page view model is a TeachingPageViewModel
 * described by the plugin type's name.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Training
{
    class TeachingPlugin : ClientPlugin
    {
        public TeachingPlugin() : base(PluginType.Teaching)
        {
            ViewModel = new TeachingPageViewModel
            {
                Description = Type.ToString()
            };
        }
    }
}
