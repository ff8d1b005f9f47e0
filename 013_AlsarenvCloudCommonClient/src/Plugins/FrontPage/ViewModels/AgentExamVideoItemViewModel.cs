/*
 * Holds one ExamVideoInfo and offers a command that opens the video player page on its Url.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// A learning video of the dealer assessment; the command plays it.
    /// </summary>
    public class AgentExamVideoItemViewModel : ViewModel
    {
        public ExamVideoInfo ExamVideoInfo { get; }

        public ButtonCommand EnterVideoCommand { get; }

        public AgentExamVideoItemViewModel(ExamVideoInfo examVideoInfo)
        {
            ExamVideoInfo = examVideoInfo;
            EnterVideoCommand = new ButtonCommand(OnEnterVideo, "EnterVideo");
        }

        private async void OnEnterVideo(object obj)
        {
            // A null video info makes the command do nothing instead of throwing.
            if (ExamVideoInfo == null)
            {
                return;
            }

            // Only the Url reaches the player page. The method is async void, so the command
            // returns while the page is being shown.
            await AppManager.Instance.GetManager<IUIManager>().ShowPageAsync<IExamPlayVideoViewModel>(
                new ExamPlayVideoViewModel(ExamVideoInfo.Url));
        }
    }
}
