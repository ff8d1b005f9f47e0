using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Contract of the view model ReviewExamDetaliViewModel.
    /// </summary>
    public interface IReviewExamDetaliViewModel : IPageViewModel
    {
    }
}
