/*
 * Wraps an input-text element in a view model with no behaviour of its own; everything comes from
 * InputTextViewModel.
 */
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    public class RemotePatientPresentationTextViewModel : InputTextViewModel
    {
        /// <summary>
        /// The element value is optional and defaults to null; the base constructor receives both
        /// arguments unchanged.
        /// </summary>
        public RemotePatientPresentationTextViewModel(IInputText element, IElementValue elementValue = null) : base(element, elementValue)
        {
        }
    }
}
