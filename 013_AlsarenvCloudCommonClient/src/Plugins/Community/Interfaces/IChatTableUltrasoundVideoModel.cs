using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model ChatTableUltrasoundVideoViewModel.
    /// </summary>
    public interface IChatTableUltrasoundVideoModel : IPageViewModel
    {
    }
}
