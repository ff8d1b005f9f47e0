using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.CRM
{
    /// <summary>
    /// Contract of the view model CrmViewModel.
    /// </summary>
    public interface ICrmViewModel : IPageViewModel
    {
    }
}
