using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces
{
    /// <summary>
    /// Contract of the view model ConsultationApplymentPageViewModel.
    /// </summary>
    public interface IConsultationApplymentPageViewModel : IPageViewModel
    {
    }
}
