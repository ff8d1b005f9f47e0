/*
 * Wraps an AgentSettingViewModel in a tab item with an empty header and passes the tab's active
 * state on to it.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class AgentSettingTabItemViewModel : TabItemViewModel
    {
        public AgentSettingViewModel AgentSetting { get; }

        public AgentSettingTabItemViewModel() : base(string.Empty)
        {
            AgentSetting = new AgentSettingViewModel();
        }

        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            // Passing the state on lets AgentSettingViewModel start a new search when the tab
            // becomes active and no search is running.
            AgentSetting.Active = Active;
        }
    }
}
