using Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces
{
    /// <summary>
    /// Contract of the view model LectureContestPageViewModel.
    /// </summary>
    public interface ILectureContestPageViewModel : IPageViewModel
    {
    }
}
