/*
 * A settings tab group that, each time it becomes active, asks the report template manager to
 * refresh once the base class has handled the change.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.System.ViewModels
{
    public class ReportSettingGroupViewModel:SettingOptionGroupViewModel
    {
        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            if (Active)
            {
                AppManager.Instance.GetManager<IReportTemplateManager>().Refresh();
            }
        }
    }
}
