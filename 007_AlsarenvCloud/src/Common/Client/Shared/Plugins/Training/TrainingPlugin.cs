/*
 * Client plugin of type PluginType.Training that creates a TrainingPageViewModel as its page and
 * sets that page's description to the plugin type's name.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training
{
    class TrainingPlugin : ClientPlugin
    {
        public TrainingPlugin(LoginSource loginSource) : base(PluginType.Training)
        {
            ViewModel = new TrainingPageViewModel
            {
                Description = Type.ToString()
            };
        }
    }
}
