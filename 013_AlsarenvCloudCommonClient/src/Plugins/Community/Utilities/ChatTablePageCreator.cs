/*
 * Opens a chat table page unless an existing page already covers the request. If a chat table page
 * view model exists, the same visible table returns early on client logins or when that page is
 * current. For a different table, a client login stops when the page refuses to leave, and a
 * mobile login whose current page is that page switches its table in place. In every other case a
 * new ChatTablePageViewModel is built and shown on the main dispatcher.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.Utilities
{
    internal class ChatTablePageCreator
    {
        public static async Task ShowChatTablePage(LocalChatTable chatTable)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var uiManager = AppManager.Instance.GetManager<IUIManager>();

            var currentChatTablePageViewModel = uiManager.GetPageViewModel<IChatTablePageViewModel>() as ChatTablePageViewModel;
            if (currentChatTablePageViewModel != null)
            {
                if (currentChatTablePageViewModel.IsVisible && currentChatTablePageViewModel.LocalChatTable.Id == chatTable.Id)
                {
                    // On a mobile login with another page on top, the same table falls through and
                    // a new page is shown.
                    if (platformManager.LoginSource == LoginSource.Client || uiManager.CurrentPage.ViewModel.GetType() == currentChatTablePageViewModel.GetType())
                    {
                        return;
                    }
                }
                else
                {
                    if (platformManager.LoginSource == LoginSource.Client)
                    {
                        if (!currentChatTablePageViewModel.CanLeave())
                        {
                            return;
                        }
                    }
                    else if (platformManager.LoginSource == LoginSource.Mobile && uiManager.CurrentPage.ViewModel.GetType() == currentChatTablePageViewModel.GetType())
                    {
                        currentChatTablePageViewModel.ChangeChatTable(chatTable);
                        return;
                    }
                }
            }

            // Creating and showing the page happens on the main dispatcher thread.
            platformManager.MainDispatcher.Invoke(async () =>
            {
                var chatTableViewModel = new ChatTablePageViewModel(chatTable, false);

                await uiManager.ShowPageAsync<IChatTablePageViewModel>(chatTableViewModel);
            });
        }
    }
}
