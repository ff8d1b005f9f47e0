/*
 * A table view model whose cells are created as RECellViewModel instances with the table's report
 * info and linked to their parent element; all other behaviour comes from TableViewModel.
 */
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;
namespace Alsaren.vCloud.Common.Client.Shared.Plugins.ReportTemplate.ViewModels
{
    public class RETableViewModel : TableViewModel
    {
        public RETableViewModel(IRTTable element, ReportInfo reportInfo = null)
            : base(element, reportInfo)
        {
        }
        protected override CellViewModel CreateCellElement(RTCell rtCell, ReportInfo reportInfo,
            IElementViewModel parent)
        {
            return new RECellViewModel(rtCell, reportInfo) { Parent = parent };
        }
    }
}
