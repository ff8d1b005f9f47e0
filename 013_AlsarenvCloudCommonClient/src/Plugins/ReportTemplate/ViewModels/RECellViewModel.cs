/*
 * Replaces the base cell's factory hooks so a cell builds RE image-list and table view models
 * instead of the base ones. Together with RETableViewModel, tables nested in cells and the cells
 * inside them keep the RE types at every depth.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels
{
    public class RECellViewModel : CellViewModel
    {
        public RECellViewModel(ICell element, ReportInfo reportInfo = null) : base(element, reportInfo)
        {
        }

        protected override InputImageListViewModel CreateInputImageListElement(InputImageList element, ImageListElementValue elementValue, IElementViewModel parent)
        {
            // Parent is assigned by the object initializer, so it is set only after the
            // constructor has finished.
            return new REInputImageListViewModel(element, elementValue, false) { Parent = parent };
        }

        protected override TableViewModel CreateTableElement(RTTable rtTable, ReportInfo reportInfo, IElementViewModel parent)
        {
            return new RETableViewModel(rtTable, reportInfo) { Parent = parent };
        }
    }
}
