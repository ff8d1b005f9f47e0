/*
 * Wraps an AgentSettingViewModel in a tab item keyed "AgentSetting" and copies the tab's Active
 * state onto it each time that state changes.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class AgentSettingTabItemViewModel: TabItemViewModel
    {
        public AgentSettingViewModel AgentSetting { get; }
        public AgentSettingTabItemViewModel() : base("AgentSetting")
        {
            AgentSetting = new AgentSettingViewModel();
        }

        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            AgentSetting.Active = Active;
        }
    }
}
