using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces
{
    /// <summary>
    /// Contract of a view model.
    /// </summary>
    public interface IAssignDependenciesDialogViewModel : IPageViewModel
    {
    }
}
