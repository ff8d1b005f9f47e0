/*
 * Generic base for block-level element view models; it adds no behavior, only the IBlockViewModel
 * interface over ElementViewModel.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.Shared.ViewModels
{
    public abstract class BlockViewModel<T> : ElementViewModel<T>, IBlockViewModel where T : class, IElement
    {
        protected BlockViewModel(T element) : base(element)
        {
        }
    }
}
