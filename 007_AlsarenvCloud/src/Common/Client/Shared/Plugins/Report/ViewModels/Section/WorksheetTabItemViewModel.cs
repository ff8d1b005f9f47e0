/*
 * A worksheet tab that turns worksheet images arriving from the base class into unselected image
 * view items. The base constructor receives the loading text, the report data and
 * ImageType.WorkSheet.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels.Section;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels.Section
{
    public class WorksheetTabItemViewModel : AbstractExamImagesViewModel
    {
        public WorksheetTabItemViewModel(Managers.Interfaces.Data.Report.ReportData reportData)
            : base("LoadingWorksheets", reportData, ImageType.WorkSheet)
        {
            Description = "Measurementworksheet";
        }

        protected override void LocalImageArrived(LocalExamImage localExamImage)
        {
            // Any other kind of LocalExamImage is ignored by this tab.
            if (localExamImage is WorkSheetImage)
            {
                var examImageVm = new ExamImageViewModel()
                {
                    Name = localExamImage.Id,
                    ImageBytes = localExamImage.ImageBytes,
                    IsSelected = false
                };

                // When _elementValue is null, the item is added without an element value.
                if (_elementValue != null)
                {
                    examImageVm.SetImageElementValue(_elementValue);
                }


                // The add runs on the main dispatcher, and Invoke waits for it to finish.
                _platformManager.MainDispatcher.Invoke(() => Images.Add(examImageVm));
            }
        }
    }
}
