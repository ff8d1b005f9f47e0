using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model LiveTalkingReceieverPageViewModel.
    /// </summary>
    public interface ILiveTalkingReceieverPageViewModel : IPageViewModel
    {
    }
}
