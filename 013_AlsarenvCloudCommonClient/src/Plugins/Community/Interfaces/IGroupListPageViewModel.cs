using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IGroupListPageViewModel : IPageViewModel
    {
    }
}
