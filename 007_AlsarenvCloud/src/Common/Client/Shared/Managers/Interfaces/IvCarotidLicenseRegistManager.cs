/*
 * Client manager that fills a settings option group view model with its data settings.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IvCarotidLicenseRegistManager : IClientManager
    {
        void LoadDataSettings(SettingOptionGroupViewModel groupViewModel);
    }
}
