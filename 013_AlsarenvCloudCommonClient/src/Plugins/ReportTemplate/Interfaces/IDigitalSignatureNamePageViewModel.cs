using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.ReportTemplate.Interfaces
{
    /// <summary>
    /// Contract of the view model DigitalSignatureNamePageViewModel.
    /// </summary>
    public interface IDigitalSignatureNamePageViewModel : IPageViewModel
    {
    }
}
