/*
 * Lists only a report's OB graph images as ExamImageViewModel items and shows the tab once at
 * least one is present. Unlike the local image tab, it derives no carotid type from the image
 * name.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class OBGraphTabItemViewModel : AbstractExamImagesViewModel
    {
        public OBGraphTabItemViewModel(ReportData reportData)
            : base("LoadingOBGraph", reportData, ImageType.OBImage)
        {
            this.Description = "OBGraph";
            // Starts hidden when Images is empty at this point; LocalImageArrived makes the tab
            // visible on the first accepted image.
            _platformManager.MainDispatcher.Invoke(() => { base.IsVisible = this.Images.Count > 0; });
        }

        protected override void LocalImageArrived(LocalExamImage localExamImage)
        {
            // 只接收妇产影像
            if (localExamImage is ObGraphImage)
            {
                var examImageVm = new ExamImageViewModel()
                {
                    Name = localExamImage.Id,
                    ImageBytes = localExamImage.ImageBytes,
                    IsSelected = false
                };
                // 如果ElementValue值已经设置好了，这里才会绑定图片
                if (_elementValue != null)
                {
                    examImageVm.SetImageElementValue(_elementValue);
                }

                // The view model is built and bound off the dispatcher; only the collection change
                // and the visibility update run on it.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    this.Images.Add(examImageVm);
                    base.IsVisible = true;
                });
            }
        }
    }
}
