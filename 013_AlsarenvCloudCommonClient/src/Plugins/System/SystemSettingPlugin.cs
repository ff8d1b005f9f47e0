/*
 * Registers a system-type client plugin that is marked reserved and carries a new
 * SystemSettingViewModel as its view model, all set up in the constructor.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System
{
    /// <summary>
    /// 系统设置插件
    /// </summary>
    internal class SystemSettingPlugin : ClientPlugin
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SystemSettingPlugin()
            : base(PluginType.System)
        {
            Reserved = true;
            ViewModel = new SystemSettingViewModel();
        }
    }
}
