using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of the view model ChatTableAppointmentPageViewModel.
    /// </summary>
    public interface IChatTableAppointmentViewModel : IPageViewModel
    {
    }
}
