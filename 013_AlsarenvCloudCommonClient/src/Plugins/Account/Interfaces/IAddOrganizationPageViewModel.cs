using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    /// <summary>
    /// Contract of the view model AddOrganizationPageViewModel.
    /// </summary>
    public interface IAddOrganizationPageViewModel : IPageViewModel
    {
    }
}
