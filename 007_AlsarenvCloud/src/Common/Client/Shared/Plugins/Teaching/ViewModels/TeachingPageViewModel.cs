/*
 * Main-menu entry for the teaching plugin. A click picks a role view model for the signed-in
 * account, then shows this object as the teaching page. Any exception is logged rather than
 * allowed to escape the async void handler.
 */
using System;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class TeachingPageViewModel : MainMenuItemViewModel, ITeachingPageViewModel
    {
        private readonly IUIManager _uiManager;

        private readonly IAccountManager _accountManager;

        /// <summary>
        /// Created on the first click and kept for later clicks.
        /// </summary>
        public AbstractRoleViewModel CurrentRoleViewModel { get; private set; }

        public TeachingPageViewModel()
        {
            PluginType = PluginType.Teaching;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
        }

        protected override async void OnClickMenuItem(object o)
        {
            try
            {
                SetRoleViewModel();
                // Role data is prepared before the page is shown.
                await _uiManager.ShowPageAsync<ITeachingPageViewModel>(this);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show teaching page ex :{e}");
            }
        }

        private void SetRoleViewModel()
        {
            if (CurrentRoleViewModel == null)
            {
                // Teacher maps to ExpertViewModel; Assistant and Student map to the view models of
                // the same name.
                switch (_accountManager.CurrentAccountDetail.RoleType)
                {
                    case RoleType.Teacher:
                        CurrentRoleViewModel = new ExpertViewModel();
                        break;
                    case RoleType.Assistant:
                        CurrentRoleViewModel = new AssistantViewModel();
                        break;
                    case RoleType.Student:
                        CurrentRoleViewModel = new StudentViewModel();
                        break;
                    default:
                        break;
                }
            }

            // Runs on every click, so role data is loaded again each time the page opens, not only
            // when the view model is created.
            CurrentRoleViewModel.InitData();
        }
    }
}
