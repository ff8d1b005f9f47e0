/*
 * Builds the detail tab control for a diagnosis. The reports tab is always present. The local
 * images tab is added only when requested and when the account has no quality-control
 * jurisdiction. The follow-up records tab is added whenever the account lacks that jurisdiction.
 * Tabs appear in that order.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class DiagnosisDetailViewModel : TabControlViewModel
    {
        private readonly ConsultationReportsTabItemViewModel _reportsTabItemViewModel;
        /// <summary>
        /// Stays null when the images tab is not created, so LocalDiagnosisImagesViewModel may
        /// return null.
        /// </summary>
        private LocalDiagnosisImagesViewModel _localDiagnosisImagesViewModel;
        private FollowUpRecordsViewModel _followUpRecordsViewModel;
        private IvCloudClientManager _vCloudClientManager;

        public LocalDiagnosisImagesViewModel LocalDiagnosisImagesViewModel
        {
            get
            {
                return this._localDiagnosisImagesViewModel;
            }
        }
        public ConsultationReportsTabItemViewModel ReportsTabItemViewModel
        {
            get
            {
                return this._reportsTabItemViewModel;
            }
        }

        public DiagnosisDetailViewModel(bool isLoadImageVideo = true)
        {
            this._reportsTabItemViewModel = new ConsultationReportsTabItemViewModel();
            this.TabItems.Add(this._reportsTabItemViewModel);
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            // Quality-control accounts never get the images tab, even with isLoadImageVideo true.
            if (isLoadImageVideo && !_vCloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction())
            {
                this._localDiagnosisImagesViewModel = new LocalDiagnosisImagesViewModel();
                this.TabItems.Add(this._localDiagnosisImagesViewModel);
            }
            // The follow-up tab depends only on the account's jurisdiction, not on
            // isLoadImageVideo.
            if (!_vCloudClientManager.Remedical.IfCurrenntAccountHasQualityControlJurisdiction())
            {
                this._followUpRecordsViewModel = new FollowUpRecordsViewModel();
                this.TabItems.Add(this._followUpRecordsViewModel);
            }
        }

        public void RemoveImageTab()
        {
            // Does nothing when the images tab was never created. The field keeps its reference
            // after the tab is removed.
            if (this._localDiagnosisImagesViewModel != null)
            {
                this.TabItems.Remove(this._localDiagnosisImagesViewModel);
            }
        }

        public void RemoveVideoTab()
        {
        }
    }
}
