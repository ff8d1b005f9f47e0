using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract of the view model LocalDiagnosisVideoPageViewModel.
    /// </summary>
    public interface ILocalDiagnosisVideoPageViewModel : IPageViewModel
    {
    }
}
