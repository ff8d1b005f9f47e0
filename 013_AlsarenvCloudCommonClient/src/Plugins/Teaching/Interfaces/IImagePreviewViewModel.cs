using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces
{
    /// <summary>
    /// Contract of the view model ImagePreviewViewModel.
    /// </summary>
    public interface IImagePreviewViewModel : IPageViewModel
    {
    }
}
