/*
 * Specializes the report template cell view model so that image-list and table children inside a
 * cell are built as REInputImageListViewModel and RETableViewModel. Each child is linked to its
 * parent view model.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class RECellViewModel : CellViewModel
    {
        public RECellViewModel(ICell element, ReportInfo reportInfo = null) : base(element, reportInfo)
        {
        }

        protected override InputImageListViewModel CreateInputImageListElement(InputImageList element, ImageListElementValue elementValue, IElementViewModel parent)
        {
            // The third argument is always false for each image list built here.
            return new REInputImageListViewModel(element, elementValue, false) { Parent = parent };
        }

        protected override TableViewModel CreateTableElement(RTTable rtTable, ReportInfo reportInfo, IElementViewModel parent)
        {
            return new RETableViewModel(rtTable, reportInfo) { Parent = parent };
        }
    }
}
