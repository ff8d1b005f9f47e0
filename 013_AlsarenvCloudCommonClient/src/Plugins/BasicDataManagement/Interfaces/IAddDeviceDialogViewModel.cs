using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces
{
    /// <summary>
    /// Contract of the view model AddDeviceDialogViewModel.
    /// </summary>
    public interface IAddDeviceDialogViewModel : IPageViewModel
    {
    }
}
