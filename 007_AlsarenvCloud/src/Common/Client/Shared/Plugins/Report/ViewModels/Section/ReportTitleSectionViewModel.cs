/*
 * Holds the report's title and the list of titles offered for it, and falls back to the first
 * offered title when the report has none.
 */
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ReportTitleSectionViewModel : ViewModel
    {
        public string SelectedTitle { get; set; }

        public IEnumerable<string> Titles { get; private set; }

        public ReportTitleSectionViewModel(ReportData reportData)
        {
            Description = "ReportTitle";
            SelectedTitle = reportData.ReportInfo.Title;
            Titles = reportData.Titles;
            // Only null triggers the fallback. An empty stored title is kept, and an empty Titles
            // list leaves SelectedTitle null.
            if (SelectedTitle == null)
            {
                SelectedTitle = Titles.FirstOrDefault();
            }
        }
    }
}
