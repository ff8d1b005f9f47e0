using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces
{
    /// <summary>
    /// Contract of the view model ExamVideoItemsViewModel.
    /// </summary>
    public interface IExamVideoItemsViewModel : IPageViewModel
    {
    }
}
