using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract of the view model ChatRecipientPageViewModel.
    /// </summary>
    public interface IChatRecipientPageViewModel : IPageViewModel
    {
    }
}
