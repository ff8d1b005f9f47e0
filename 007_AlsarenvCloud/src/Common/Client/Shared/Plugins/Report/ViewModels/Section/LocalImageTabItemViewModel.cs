/*
 * Fills the local-images tab with one ExamImageViewModel per arriving local image. The base class
 * receives a loading key, the report data and ImageType.Local. The description text depends on
 * whether the client configuration reports the all-in-one version.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Managers;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class LocalImageTabItemViewModel : AbstractExamImagesViewModel
    {
        public LocalImageTabItemViewModel(ReportData reportData)
            : base("LoadingLocalImages", reportData, ImageType.Local)
        {
            var appManager = AppManager.Instance;
            var clientConfigurationManager = appManager.GetManager<IClientConfigurationManager>();
            if (clientConfigurationManager.IsAllInOneVersion)
            {
                this.Description = "LocalPreservation";
            }
            else
            {
                this.Description = "LocalImages";
            }
        }

        /// <summary>
        /// Skips worksheet, OB graph and AI diagnosis images, so OB graphs appear only in the OB
        /// graph tab.
        /// </summary>
        protected override void LocalImageArrived(LocalExamImage localExamImage)
        {
            if (localExamImage is WorkSheetImage || localExamImage is ObGraphImage || localExamImage is AIDiagnosisImage)
                return;

            var examImageVm = new ExamImageViewModel
            {
                Name = localExamImage.Id,
                ImageBytes = localExamImage.ImageBytes,
                IsSelected = false
            };

            // Binding to the tab's current element value, when one is set, gives the new item its
            // starting selection by comparing its Name with the element's stored names.
            if (_elementValue != null)
            {
                examImageVm.SetImageElementValue(_elementValue);
            }

            // 确保主線程中執行
            _platformManager.MainDispatcher.Invoke(() => Images.Add(examImageVm));
        }
    }
}
