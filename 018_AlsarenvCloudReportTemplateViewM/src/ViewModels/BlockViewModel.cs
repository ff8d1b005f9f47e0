/*
 * Ties element view models to IBlockViewModel without adding behaviour; the constructor only
 * passes the element to ElementViewModel.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.ReportTemplate.ViewModel.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public abstract class BlockViewModel<T> : ElementViewModel<T>, IBlockViewModel where T : class, IElement
    {
        protected BlockViewModel(T element) : base(element)
        {
        }
    }
}
