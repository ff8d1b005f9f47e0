using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IWorkOrderSystemPageViewModel : IPageViewModel
    {
    }
}
