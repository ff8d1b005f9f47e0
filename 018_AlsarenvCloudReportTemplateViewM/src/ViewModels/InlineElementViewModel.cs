/*
 * Narrows ElementViewModel to IInLineElemnt elements with a protected constructor and adds no
 * members.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public  class InlineElementViewModel<T> : ElementViewModel<T>
        where T : class, IInLineElemnt
    {
        protected InlineElementViewModel(T element) : base(element)
        {
        }
        
    }
}
