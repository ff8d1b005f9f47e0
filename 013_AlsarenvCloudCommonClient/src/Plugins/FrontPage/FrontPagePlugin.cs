/*
 * Sets up the front page as a FrontPage client plugin, with a view model whose description is the
 * plugin's Type as text.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage
{
    public class FrontPagePlugin : ClientPlugin
    {
        public FrontPagePlugin():base(PluginType.FrontPage)
        {
            ViewModel=new FrontPageViewModel {Description = Type.ToString()};
        }

    }
}
