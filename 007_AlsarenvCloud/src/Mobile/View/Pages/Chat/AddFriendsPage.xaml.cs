/*
 * Page for adding friends that lets the user scan an account QR code. Tapping scan first requests
 * camera permission on Android and iPad, then opens a friend-mode scan page whose events are
 * handled here: invalid content is shown as a hint, and a valid account's id and name go to the
 * page's view model.
 */
using Alsaren.IUS.Common.Client.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Mobile.ViewModel;
using Alsaren.vCloud.Mobile.Interface.ViewModel;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddFriendsPage : PrimaryContentPage
    {
        private IUIManager _uiManager;
        public AddFriendsPage()
        {
            InitializeComponent();

            ViewModel = new AddFriendsPageViewModel();

            // Resolved once and reused by the scan handler and the invalid-code hint.
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        private async void OnShowScanQrCode(object sender, EventArgs e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Other OS types skip the permission request and open the scanner directly.
            if (platformManager.OSType == OSType.Android || platformManager.OSType == OSType.IPad)
            {
                // If permission is denied, no scan page is opened.
                if (!await platformManager.PermissionsHelper.RequestPermissionsCamera())
                    return;
            }

            var qrViewModel = new ScanQrCodePageViewModel(ScanMode.ScanFriend);
            // Both handlers are attached before the page is shown so no scan result is missed.
            qrViewModel.InvalidQrCodeScaned += OnInvalidQrCodeScand;
            qrViewModel.ValidAccountQrCodeScand += OnValidQrCodeScand;
            await _uiManager.ShowPageAsync<IScanQrCodePageViewModel>(qrViewModel);
        }

        private void OnInvalidQrCodeScand(object sender, string content)
        {
            // The scanned content itself is shown as the hint text.
            _uiManager.ShowHintMessage(content);
        }

        /// <summary>
        /// The conditional cast means nothing happens if ViewModel is no longer an
        /// AddFriendsPageViewModel.
        /// </summary>
        private void OnValidQrCodeScand(object sender, ScanAccountQrCodeArgs e)
        {
            (ViewModel as AddFriendsPageViewModel)?.OnScanAccountQrcode(e.AccountId, e.AccountName);
        }
    }
}
