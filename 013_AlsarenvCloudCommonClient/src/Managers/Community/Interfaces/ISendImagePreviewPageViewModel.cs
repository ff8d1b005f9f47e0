using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model SendImagePreviewPageViewModel.
    /// </summary>
    public interface ISendImagePreviewPageViewModel : IPageViewModel
    {
    }
}
