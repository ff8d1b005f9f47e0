/*
 * Creates the Remedical plugin's tab view model. It is labelled "Ultrasound" on the carotid OEM
 * platform and with the plugin type name otherwise. Both login sources get the same view model,
 * and only an Imaging login also asks the UI manager to cache the IAlsarenDisplayPageViewModel
 * page.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical
{
    public sealed class RemedicalPlugin : ClientPlugin
    {
        public RemedicalPlugin() : base(PluginType.Remedical)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Example: when IsCarotidOem is false, the description is Type.ToString(), the enum
            // member name of this plugin's type.
            var description = platformManager.IsCarotidOem ? "Ultrasound" : this.Type.ToString();

            if (platformManager.LoginSource == LoginSource.Imaging)
            {
                ViewModel = new RemedicalTabViewModel() { Description = description };
                AppManager.Instance.GetManager<IUIManager>().CachePage<IAlsarenDisplayPageViewModel>();
            }
            else
            {
                ViewModel = new RemedicalTabViewModel() { Description = description };
            }
        }
    }
}
