using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Common.Interfaces
{
    /// <summary>
    /// Contract of the view model AudioInputDialogViewModel.
    /// </summary>
    public interface IAudioInputDialogViewModel : IPageViewModel
    {
    }
}
