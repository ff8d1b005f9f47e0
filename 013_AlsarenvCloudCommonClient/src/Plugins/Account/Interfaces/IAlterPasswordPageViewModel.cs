using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces
{
    /// <summary>
    /// Contract of the view model AlterPasswordViewModel.
    /// </summary>
    public interface IAlterPasswordPageViewModel : IPageViewModel
    {
    }
}
