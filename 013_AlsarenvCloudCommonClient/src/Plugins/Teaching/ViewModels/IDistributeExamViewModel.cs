using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Contract of the view model DistributeExamViewModel.
    /// </summary>
    public interface IDistributeExamViewModel : IPageViewModel
    {
    }
}
