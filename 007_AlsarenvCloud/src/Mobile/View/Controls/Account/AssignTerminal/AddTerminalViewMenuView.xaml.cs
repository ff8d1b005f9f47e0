/*
 * Starts terminal QR scanning from a tab view when its label is clicked. On Android and iOS it
 * first asks for camera permission and stops if that is refused. It then opens a terminal-mode
 * scan page through the UI manager, shows a hint for invalid scans, and passes valid scan results
 * on through SancResult.
 */
using System;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Mobile.Interface.ViewModel;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddTerminalViewMenuView : TabbedView
    {
        /// <summary>
        /// Raised for each valid scan, with the scan view model as sender.
        /// </summary>
        public event EventHandler<ScanTerminalQrCodeArgs> SancResult;
        readonly IUIManager _uiManager;

        public AddTerminalViewMenuView()
        {
            InitializeComponent();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        private async void ClickableLabel_Click(object sender, EventArgs e)
        {
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Other OS types skip the permission request and open the scanner directly.
            if (platformManager.OSType == OSType.Android || platformManager.OSType == OSType.iOS)
            {
                if (!await platformManager.PermissionsHelper.RequestPermissionsCamera())
                {
                    return;
                }
            }
            // A new view model is made per click, so each click's handlers attach only to that
            // instance.
            var qrViewModel = new ScanQrCodePageViewModel(ScanMode.ScanTerminal);
            qrViewModel.InvalidQrCodeScaned += OnInvalidQrCodeScand;
            qrViewModel.ValidQrCodeScand += OnValidQrCodeScand;
            _uiManager.ShowPageAsync<IScanQrCodePageViewModel>(qrViewModel);
        }

        private void OnInvalidQrCodeScand(object sender, string content)
        {
            // The text the invalid-scan event supplies is shown unchanged as the hint.
            _uiManager.ShowHintMessage(content);
        }

        private void OnValidQrCodeScand(object sender, ScanTerminalQrCodeArgs e)
        {
            // When nothing is subscribed, the null-conditional call drops the result, and the
            // original sender is passed through.
            SancResult?.Invoke(sender, e);
        }
    }
}
