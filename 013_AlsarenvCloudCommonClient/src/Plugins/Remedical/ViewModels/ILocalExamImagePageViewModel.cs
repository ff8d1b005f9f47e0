using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// Contract of the view model LocalExamImagePageViewModel.
    /// </summary>
    public interface ILocalExamImagePageViewModel : IPageViewModel
    {
    }
}
