/*
 * Fills the OB graph tab with one ExamImageViewModel per arriving ObGraphImage, using ImageType.Ob
 * and the loading key passed to the base class.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Managers;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class OBGraphTabItemViewModel : AbstractExamImagesViewModel
    {
        public OBGraphTabItemViewModel(ReportData reportData)
            : base("LoadingOBGraph", reportData, ImageType.Ob)
        {
            this.Description = "OBGraph";
        }

        /// <summary>
        /// The inverse of the local tab's filter for OB graphs: any image that is not an
        /// ObGraphImage is dropped.
        /// </summary>
        protected override void LocalImageArrived(LocalExamImage localExamImage)
        {
            if (!(localExamImage is ObGraphImage))
                return;

            var examImageVm = new ExamImageViewModel
            {
                Name = localExamImage.Id,
                ImageBytes = localExamImage.ImageBytes,
                IsSelected = false
            };

            // Without an element value the item stays unselected and toggling it changes no
            // element.
            if (_elementValue != null)
            {
                examImageVm.SetImageElementValue(_elementValue);
            }

            // 確保主線程中執行
            _platformManager.MainDispatcher.Invoke(() => Images.Add(examImageVm));
        }
    }
}
