/*
 * Manager contract that loads carotid license registration settings into a settings group view
 * model.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IvCarotidLicenseRegistManager : IClientManager
    {
        void LoadDataSettings(SettingOptionGroupViewModel groupViewModel);
    }
}
