/*
 * Code-behind for a chat screen that ties page lifecycle to device settings and navigation.
 * OnAppearing reads the ChatTablePageViewModel from BindingContext, keeps the screen bright,
 * switches the keyboard to resize mode and picks the title bar image; OnDisappearing undoes these
 * and drops the view model. The title image opens either group info or the other member's profile.
 * The back button is routed through the chat room's close command, and SetButtonDisEnable can
 * block it.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Log;
using IGroupInfoPageViewModel = Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces.IGroupInfoPageViewModel;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatTablePage
    {
        private ChatTablePageViewModel _viewModel;
        /// <summary>
        /// Guards the title image tap; it is cleared only in OnAppearing, so one tap works per
        /// appearance.
        /// </summary>
        private bool _hasClicked = false;
        private bool _isBackButtonEnable;

        public ChatTablePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            Logger.WriteLineDebug("ChatTablePage OnAppearing begin");
            _isBackButtonEnable = true;
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.LockScreenBright = true;
            base.OnAppearing();
            // Stays null if BindingContext is another type, and then the tap and terminal-list
            // handlers do nothing.
            _viewModel = BindingContext as ChatTablePageViewModel;
            if(_viewModel != null)
            {
                TitleBar.CommandImage = ImageResourceHelper.GetImageSource(_viewModel.LocalChatTable.IsGroup ? "AddGroup" : "Single");
            }

            platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
            _hasClicked = false;
            Logger.WriteLineDebug("ChatTablePage OnAppearing end");
        }
        private async void OnImageClick(object sender, EventArgs e)
        {
            if (_viewModel == null) return;
            if (_hasClicked) return;
            // Set before any await so that a second tap during navigation is ignored.
            _hasClicked = true;
            var uiManager = AppManager.Instance.GetManager<IUIManager>();

            if (_viewModel.LocalChatTable.IsGroup)
            {
                var viewModel = new GroupInfoPageViewModel(_viewModel.LocalChatTable.Id, _viewModel.LocalChatTable.Name);
                await uiManager.ShowPageAsync<IGroupInfoPageViewModel>(viewModel);
                // Group data is loaded only after the page has been pushed.
                await viewModel.InitDatasAsync();
            }
            else
            {
                var messageManager = AppManager.Instance.GetManager<IMessageManager>();
                var members = messageManager.GetMemebersById(_viewModel.LocalChatTable.Id);
                var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                var currentUserId = localDataManager.AccountId;
                // Picks the first member who is not the signed-in account; if there is none,
                // nothing opens and taps stay blocked until the page appears again.
                var member = members.FirstOrDefault(m => m.MemberId != currentUserId);

                if (member != null)
                {
                    await uiManager.ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(
                        member.MemberId, member.MemberName, member.DisplaySmallAvatar, true));
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            CloseChatTablePage();
            // Returning true cancels the default back handling; if ChatRoomViewModel is null, the
            // press is simply consumed.
            return true;
        }

        private void CloseChatTablePage()
        {
            if (!_isBackButtonEnable) return;
            // The close command runs the callback, which clears the view model and then performs
            // the base back navigation.
            ChatTablePageViewModel.ChatRoomViewModel?.CloseCommand.Execute(new Action(() =>
            {
                _viewModel = null;
                base.OnBackButtonPressed();
            }));
        }

        protected override void OnDisappearing()
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            platformManager.LockScreenBright = false;
            platformManager.AudioPlayer.Stop();
            platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustPan);
            // Clearing this turns later image taps and terminal-list closes into no-ops.
            _viewModel = null;
            base.OnDisappearing();
        }

        public override void Dispose()
        {
            // The chat view is disposed before the base page.
            ChatView.Dispose();
            base.Dispose();
        }

        public void SetButtonDisEnable()
        {
            _isBackButtonEnable = false;
        }

        private void OnTerminalListClosed(object sender, EventArgs e)
        {
            if (_viewModel == null) return;
            _viewModel.TerminalListViewModel.IsVisible = false;
        }
    }
}
