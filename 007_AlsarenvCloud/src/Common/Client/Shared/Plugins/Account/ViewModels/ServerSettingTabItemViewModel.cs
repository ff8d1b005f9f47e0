/*
 * Wraps a ServerSettingViewModel in a tab item, creating it synchronously in the constructor with
 * the given restart flag rather than on a background task.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class ServerSettingTabItemViewModel : TabItemViewModel
    {
        public ServerSettingViewModel ServerSetting { get;  }
        public ServerSettingTabItemViewModel(bool needRestart = false) : base(string.Empty)
        {
            ServerSetting = new ServerSettingViewModel(needRestart);
        }
    }
}
