/*
 * Opens the chat page for a chat table. If the UI manager already holds a chat table page view
 * model, the code checks its visibility and table, the login source and the current page type. It
 * then does nothing, switches the existing page to the new table, or falls through to open a fresh
 * page on the main dispatcher.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities
{
    internal class ChatTablePageCreator
    {
        public static async Task ShowChatTablePage(LocalChatTable chatTable)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var pageViewModel = uiManager.GetPageViewModel<IChatTablePageViewModel>();
            var viewModel = pageViewModel as ChatTablePageViewModel;
            if (viewModel != null)
            {
                // Same table and page visible: on a personal computer nothing happens. Elsewhere
                // nothing happens only if the current page is already a chat table page; otherwise
                // a new page opens.
                if (viewModel.IsVisible && viewModel.LocalChatTable.Id == chatTable.Id)
                {
                    if (platformManager.LoginSource == LoginSource.PersonalComputer)
                    {
                        return;
                    }

                    if (uiManager.CurrentPage.ViewModel.GetType() == viewModel.GetType())
                    {
                        return;
                    }
                }
                else
                {
                    // Different table or hidden page: on a personal computer, a page whose
                    // CanLeave returns false blocks the switch. On a mobile device, a current chat
                    // table page is switched in place. Other login sources open a new page.
                    if (platformManager.LoginSource == LoginSource.PersonalComputer)
                    {
                        if (!viewModel.CanLeave())
                        {
                            return;
                        }
                    }
                    else if (platformManager.LoginSource == LoginSource.MobileDevice)
                    {
                        if (uiManager.CurrentPage.ViewModel.GetType() == viewModel.GetType())
                        {
                            viewModel.ChangeChatTable(chatTable);
                            return;
                        }
                    }
                }
            }

            platformManager.MainDispatcher.Invoke(async () =>
            {
                var chatViewModel = new ChatTablePageViewModel(chatTable);
                await uiManager.ShowPageAsync<IChatTablePageViewModel>(chatViewModel, true, true);
            });
        }
    }
}
