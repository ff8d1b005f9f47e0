using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.Interfaces
{
    /// <summary>
    /// Contract of the view model RemoteDiagnosisPageViewModel.
    /// </summary>
    public interface IRemoteDiagnosisPageViewModel : IPageViewModel
    {
    }
}
