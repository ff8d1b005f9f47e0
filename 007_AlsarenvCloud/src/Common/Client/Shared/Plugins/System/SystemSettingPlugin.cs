/*
 * Registers the system settings plugin. Its constructor tags it with the System plugin type, marks
 * it reserved and attaches a new SystemSettingViewModel as the view model it exposes.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel;
using Alsaren.IUS.Common.Setting.Shared.ConfigModel.Model;
using Alsaren.IUS.Common.Setting.Shared.SerializableModel;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System
{
    internal class SystemSettingPlugin : ClientPlugin
    {
        public SystemSettingPlugin()
            : base(PluginType.System)
        {
            Reserved = true;
            ViewModel = new SystemSettingViewModel();
        }
    }
}
