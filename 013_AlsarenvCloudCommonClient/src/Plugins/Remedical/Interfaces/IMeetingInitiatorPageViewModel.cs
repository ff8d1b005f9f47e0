using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IMeetingInitiatorPageViewModel : IPageViewModel
    {
    }
}
