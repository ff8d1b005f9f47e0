using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces
{
    /// <summary>
    /// Contract of the view model DeviceConfigPageViewModel.
    /// </summary>
    public interface IDeviceConfigPageViewModel : IPageViewModel
    {
    }
}
