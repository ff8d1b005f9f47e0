using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces
{
    /// <summary>
    /// Contract of the view model ShareTerminalsPageViewModel.
    /// </summary>
    public interface IShareTerminalsPageViewModel : IPageViewModel
    {
    }
}
