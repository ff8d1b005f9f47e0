/*
 * Exposes the report's stored summaries as the section text under the "Summaries" label, built on
 * the same term-section base as the description section.
 */
using System.ComponentModel;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class SummarySectionViewModel : TermSectionViewModelBase
    {
        public SummarySectionViewModel(ReportData reportData)
        {
            Description = "Summaries";
            Text = reportData.ReportInfo.Summaries;
        }
    }
}
