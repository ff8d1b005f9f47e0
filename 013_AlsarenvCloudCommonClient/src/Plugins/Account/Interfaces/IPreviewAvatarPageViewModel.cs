using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    /// <summary>
    /// Contract of the view model PreviewAvatarPageViewModel.
    /// </summary>
    public interface IPreviewAvatarPageViewModel : IPageViewModel
    {
    }
}
