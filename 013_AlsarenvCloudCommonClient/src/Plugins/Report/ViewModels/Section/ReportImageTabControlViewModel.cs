/*
 * Builds the image selection tab control for a report. Four tab view models are created over the
 * same ReportData instance, so changes made through one tab are seen by the others through that
 * shared object. Tabs appear in the order they are added: local, remote, OB graph, then worksheet.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class ReportImageTabControlViewModel : TabControlViewModel, ISelectReportImagesPageViewModel
    {
        #region Prop

        public ReportData ReportData { get; }

        public LocalImageTabItemViewModel LocalImages { get; private set; }
        public RemoteImageTabItemViewModel RemoteImages { get; private set; }
        public OBGraphTabItemViewModel OBGraphes { get; private set; }
        public WorksheetTabItemViewModel Worksheets { get; private set; }

        private readonly IAccountManager _accountManager;

        #endregion
        #region Constructor

        public ReportImageTabControlViewModel(ReportData reportData)
        {
            ReportData = reportData;

            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            LocalImages = new LocalImageTabItemViewModel(reportData);
            // Only the remote tab is made visible here; the other tabs keep whatever visibility
            // their own constructors set.
            RemoteImages = new RemoteImageTabItemViewModel(reportData)
            {
                IsVisible = true
            };
            OBGraphes = new OBGraphTabItemViewModel(reportData);
            Worksheets = new WorksheetTabItemViewModel(reportData);

            TabItems.Add(LocalImages);
            TabItems.Add(RemoteImages);
            TabItems.Add(OBGraphes);
            TabItems.Add(Worksheets);
        }
        #endregion

    }
}
