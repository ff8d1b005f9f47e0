/*
 * Each time the report settings group becomes active, it resolves the report template manager and
 * refreshes it after the base handling runs.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels
{
    public class ReportSettingGroupViewModel : SettingOptionGroupViewModel
    {
        #region override Method

        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            // Deactivation triggers nothing.
            if (Active)
            {
                var reportTemplateManager= AppManager.Instance.GetManager<IReportTemplateManager>();
                reportTemplateManager.Refresh();
            }
        }
        #endregion
    }
}
