using Alsaren.vCloud.Report.Interfaces;
using Alsaren.vCloud.Report.Models;

namespace Alsaren.vCloud.ReportTemplate.ViewModel.ViewModels
{
    /// <summary>
    /// Adds no members of its own.
    /// </summary>
    public class RemotePatientPresentationTextViewModel : InputTextViewModel
    {
        /// <summary>
        /// elementValue is optional; null is passed to the base constructor unchanged.
        /// </summary>
        public RemotePatientPresentationTextViewModel(IInputText element, IElementValue elementValue = null) : base(element, elementValue)
        {
        }
    }
}
