/*
 * Builds the report's image selection tabs for local images, remote images, OB graphs and
 * worksheets, and constructs each with the same ReportData instance. The order of the TabItems.Add
 * calls sets the order of the tabs.
 */
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class ReportImageTabControlViewModel : TabControlViewModel, ISelectReportImagesPageViewModel
    {
        public LocalImageTabItemViewModel LocalImages { get; private set; }

        public RemoteImageTabItemViewModel RemoteImages { get; private set; }

        public OBGraphTabItemViewModel OBGraphes { get; private set; }

        public WorksheetTabItemViewModel Worksheets { get; private set; }

        public ReportImageTabControlViewModel(ReportData reportData)
        {
            // Each tab is also kept in its own property, so callers can reach a specific tab
            // without searching TabItems.
            LocalImages = new LocalImageTabItemViewModel(reportData);
            RemoteImages = new RemoteImageTabItemViewModel(reportData);
            OBGraphes = new OBGraphTabItemViewModel(reportData);
            Worksheets = new WorksheetTabItemViewModel(reportData);
            TabItems.Add(LocalImages);
            TabItems.Add(RemoteImages);

            TabItems.Add(OBGraphes);
            TabItems.Add(Worksheets);
        }
    }
}
