/*
 * Shows a report's measurement worksheet images in a tab. The base class is set up for worksheet
 * images, and the tab is visible only while it holds at least one image. Images that arrive later
 * are added through LocalImageArrived, which also makes the tab visible.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using ImageType = Alsaren.IUS.Common.Interfaces.ImageType;

namespace Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section
{
    public class WorksheetTabItemViewModel : AbstractExamImagesViewModel
    {
        public WorksheetTabItemViewModel(ReportData? reportData)
            : base("LoadingWorksheets", reportData, IUS.Common.Interfaces.ImageType.WorkSheet)
        {
            Description = "Measurementworksheet";
            // Visibility is set on the main dispatcher from the image count at construction, so a
            // tab that starts empty stays hidden until an image arrives.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                IsVisible = Images.Count > 0;
            });
        }

        protected override void LocalImageArrived(LocalExamImage localExamImage)
        {
            // Local images of any other type are ignored.
            if (localExamImage is WorkSheetImage)
            {
                var examImageVm = new ExamImageViewModel()
                {
                    Name = localExamImage.Id,
                    ImageBytes = localExamImage.ImageBytes,
                    IsSelected = false
                };

                // The current element value, when one is set, is applied before the view model is
                // added to Images.
                if (_elementValue != null)
                {
                    examImageVm.SetImageElementValue(_elementValue);
                }

                // Images and IsVisible are changed on the main dispatcher, the same way the
                // constructor sets visibility.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Images.Add(examImageVm);
                    IsVisible = true;
                });
            }
        }
    }
}
