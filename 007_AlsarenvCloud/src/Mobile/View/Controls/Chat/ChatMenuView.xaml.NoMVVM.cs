/*
 * A chat menu control whose tap handlers open the add-friend, add-group and QR scan pages through
 * the UI manager from AppManager, then raise ChatMenuTapped. Results from the scan page's view
 * model are passed on to subscribers: account codes raise SancResult, terminal codes raise
 * TerminalSancResult, and invalid codes show a hint message.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.Interface.ViewModel;
using Alsaren.vCloud.Mobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatMenuView : ContentView
    {
        public ChatMenuView()
        {
            InitializeComponent();
        }
        private async void OnAddFriendTapped(object sender, EventArgs e)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            await uiManager.ShowPageAsync<IAddFriendsPageViewModel>();

            // Raised only after the page call has completed, so subscribers react once navigation
            // is done.
            OnChatMenuTapped();
        }

        private async void OnAddGroupTapped(object sender, EventArgs e)
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // A new view model is built on every tap, so each page starts empty.
            await uiManager.ShowPageAsync<IAddGroupMemberPageViewModel>(new AddGroupMemberPageViewModel());   

            OnChatMenuTapped();
        }
        
        public event EventHandler<ScanAccountQrCodeArgs> SancResult;
        public event EventHandler<ScanTerminalQrCodeArgs> TerminalSancResult;
        private async void OnScanTapped(object sender, EventArgs e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Camera permission is requested only on Android and iOS; if it is refused, the
            // handler returns without opening the scan page or raising ChatMenuTapped.
            if (platformManager.OSType == OSType.Android || platformManager.OSType == OSType.IOS)
            {
                if (!await platformManager.PermissionsHelper.RequestPermissionsCamera())
                    return;
            }

            ScanQrCodePageViewModel qrViewModel = new ScanQrCodePageViewModel(ScanMode.Auto);
            // Overload resolution picks the handler by argument type: terminal args go to one
            // OnValidQrCodeScand, account args to the other.
            qrViewModel.InvalidQrCodeScaned += OnInvalidQrCodeScand;
            qrViewModel.ValidQrCodeScand += OnValidQrCodeScand;
            qrViewModel.ValidAccountQrCodeScand += OnValidQrCodeScand;

            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Not awaited, so ChatMenuTapped is raised without waiting for the page to be shown.
            uiManager.ShowPageAsync<IScanQrCodePageViewModel>(qrViewModel);

            OnChatMenuTapped();
        }

        /// <summary>
        /// The scan view model stays the sender, so subscribers see where the result came from.
        /// </summary>
        private void OnValidQrCodeScand(object sender, ScanTerminalQrCodeArgs e)
        {
            TerminalSancResult?.Invoke(sender, e);
        }
        public event EventHandler ChatMenuTapped;
        private void OnChatMenuTapped()
        {
            ChatMenuTapped?.Invoke(this, EventArgs.Empty);
        }
        private void OnInvalidQrCodeScand(object sender, string content)
        {
            // The raw content of the invalid code is shown to the user as the hint text.
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            uiManager.ShowHintMessage(content);
        }
        private void OnValidQrCodeScand(object sender, ScanAccountQrCodeArgs e)
        {
            SancResult?.Invoke(sender, e);
        }
    }
}
