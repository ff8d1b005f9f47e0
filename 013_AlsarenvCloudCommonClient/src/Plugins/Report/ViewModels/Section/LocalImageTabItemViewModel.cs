/*
 * Lists a report's local exam images as ExamImageViewModel items, leaving out worksheet, OB graph
 * and AI diagnosis images. The tab is shown once it holds at least one image. Its description
 * depends on whether the client configuration is the all-in-one version.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class LocalImageTabItemViewModel : AbstractExamImagesViewModel
    {
        public string CarotidType { get; }

        public LocalImageTabItemViewModel(ReportData reportData)
            : base("LoadingLocalImages", reportData, ImageType.LocalImage)
        {
            var clientConfigManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            this.Description = clientConfigManager.IsAllInOneVersion ? "LocalPreservation" : "LocalImage";

            // Visibility reflects whatever Images holds at this point, so the tab starts hidden
            // when it is empty.
            _platformManager.MainDispatcher.Invoke(() => { base.IsVisible = this.Images.Count > 0; });
        }

        protected override void LocalImageArrived(LocalExamImage localExamImage)
        {
            if (localExamImage is WorkSheetImage || localExamImage is ObGraphImage||localExamImage is AIDiagnosisImage)
            {
                return;
            }

            // IsSelected = false equals the default, so the setter returns early and nothing is
            // written into any report value.
            var examImageVm = new ExamImageViewModel()
            {
                Name = localExamImage.Id,
                ImageBytes = localExamImage.ImageBytes,
                IsSelected = false
            };

            // Runs after Name is set, because the label is parsed from it.
            examImageVm.SetCarotidType();

            // 如果ElementValue值已经设置好了，这里才会绑定图片
            if (_elementValue != null)
            {
                examImageVm.SetImageElementValue(_elementValue);
            }

            _platformManager.MainDispatcher.Invoke(() =>
            {
                this.Images.Add(examImageVm);
                // Each accepted image makes the tab visible.
                base.IsVisible = true;
            });
        }
    }
}
