/*
 * Builds the view model for the plugin's tab and labels it "Ultrasound" on carotid OEM platforms,
 * or otherwise with the plugin type's text.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical
{
    public sealed class RemedicalPlugin : ClientPlugin
    {

        public RemedicalPlugin() : base(PluginType.Remedical)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The label is computed once, so later platform changes do not update it.
            var description = platformManager.IsCarotidOem ? "Ultrasound" : $"{Type}";
            // Both branches create the same view model, and only personal-computer logins also ask
            // the UI manager to cache the display page.
            if (platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                ViewModel = new RemedicalTabViewModel
                {
                    Description = description
                };
                var uIManager = AppManager.Instance.GetManager<IUIManager>();
                uIManager.CachePage<IAlsarenDisplayPageViewModel>();
            }
            else
            {
                ViewModel = new RemedicalTabViewModel
                {
                    Description= description
                };
            }
        }
    }
}
