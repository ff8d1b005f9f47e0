/*
 * Registers the device management plugin as reserved and builds its DeviceManagementViewModel in
 * the constructor, so the view model exists as soon as the plugin does.
 */
using Alsaren.IUS.Common.Client;

using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Plugins
{
    /// <summary>
    /// 设备管理 插点
    /// </summary>
    public class DeviceManagementPlugin : ClientPlugin
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DeviceManagementPlugin() : base(PluginType.DeviceManagement)
        {
            Reserved = true;
            ViewModel = new DeviceManagementViewModel();
        }
    }
}
