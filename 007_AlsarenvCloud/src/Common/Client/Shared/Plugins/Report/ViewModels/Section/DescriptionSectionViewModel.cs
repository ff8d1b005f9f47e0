/*
 * Exposes the report's stored descriptions as the section text under the "Description" label,
 * built on the same term-section base as the summary section.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class DescriptionSectionViewModel : TermSectionViewModelBase
    {
        public DescriptionSectionViewModel (ReportData reportData)
        {
            Description = "Description";
            Text = reportData.ReportInfo.Descriptions;
        }
    }
}
