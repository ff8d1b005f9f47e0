using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces
{
    /// <summary>
    /// Contract of the view model AnswerContestPageViewModel.
    /// </summary>
    public interface IAnswerContestPageViewModel : IPageViewModel
    {
    }
}
