/*
 * Registers a ShareBestCase plugin whose view model is an OverseasWonderfulCaseListViewModel,
 * described by the plugin type's name.
 */
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Common.Client.Plugins.BastCase
{
    public class BastCasePlugin : ClientPlugin
    {
        public BastCasePlugin()
            : base(PluginType.ShareBestCase)
        {
            ViewModel = new OverseasWonderfulCaseListViewModel() { Description = Type.ToString() };
        }
    }
}
