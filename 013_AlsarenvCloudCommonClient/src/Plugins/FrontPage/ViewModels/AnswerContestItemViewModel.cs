/*
 * A clickable front-page banner item. Its show command builds a new answer-contest page model for
 * the banner's BindingID and asks the UI manager to show it.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    public class AnswerContestItemViewModel : BannerItemViewModel
    {
        public AnswerContestItemViewModel(BannerInfo info): base(info)
        {
            CanClickIn = true;
            ShowCommand = new ButtonCommand(OnShow);
        }

        private void OnShow(object obj)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // A new page model is created on every click, so each opening starts from fresh state
            // for that binding.
            var model=new AnswerContestPageViewModel(BindingID);
            uiManager.ShowPageAsync<IAnswerContestPageViewModel>(model);
        }
    }
}
