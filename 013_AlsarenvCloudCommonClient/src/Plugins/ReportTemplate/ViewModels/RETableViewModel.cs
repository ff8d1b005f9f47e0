/*
 * Makes a table create each of its cells as RECellViewModel, and that type in turn creates
 * RETableViewModel for any table inside a cell.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.ViewModels
{
    public class RETableViewModel : TableViewModel
    {
        public RETableViewModel(IRTTable element, ReportInfo reportInfo = null) : base(element, reportInfo)
        {
        }

        protected override CellViewModel CreateCellElement(RTCell rtCell, ReportInfo reportInfo, IElementViewModel parent)
        {
            // The table's reportInfo is passed on unchanged, so each new cell gets the same
            // ReportInfo as its table.
            return new RECellViewModel(rtCell, reportInfo) { Parent = parent };
        }
    }
}
