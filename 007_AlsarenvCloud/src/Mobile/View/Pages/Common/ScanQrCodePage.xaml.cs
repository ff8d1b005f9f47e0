/*
 * Shows a camera view that scans only QR codes and returns the first decoded text to the page's
 * view model. The constructor starts scanning and installs a resolution selector, which picks the
 * camera resolution and records its aspect ratio. Layout sizes the scanner view to that ratio so
 * it fills ScannerBox. On a result, the page goes back and passes the text on. Scanning stops when
 * the page disappears.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Mobile.ViewModel;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Mobile;

namespace Alsaren.vCloud.Mobile.View.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanQrCodePage : PrimaryContentPage
    {
        /// <summary>
        /// Width-to-height ratio of the camera preview as shown on screen; 9/16 until
        /// CameraResolutionSelector replaces it.
        /// </summary>
        private double _cameraAspectRatio = 9f / 16;
        /// <summary>
        /// Set on the first handled result so later scans are ignored.
        /// </summary>
        private bool _scanResultHandled;
        public ScanQrCodePage()
        {
            InitializeComponent();
            ZXingScannerView.IsScanning = true;
            ZXingScannerView.Options.PossibleFormats = new List<BarcodeFormat>() {BarcodeFormat.QR_CODE};
            ZXingScannerView.Options.TryHarder = true;
            ZXingScannerView.Options.CameraResolutionSelector = CameraResolutionSelector;
        }

        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            base.LayoutChildren(x, y, width, height);
            var boxAspectRatio = ScannerBox.Width / ScannerBox.Height;
            // Negative margins centre the view and crop the overflow. Example: box 300x600 has
            // ratio 0.5 < 0.5625, so width = 337.5 and margins are -18.75; box 400x600 takes the
            // else branch, giving height ≈ 711.1 and margins ≈ -55.6.
            if (boxAspectRatio < _cameraAspectRatio)
            {
                var viewWidth = ScannerBox.Height * _cameraAspectRatio;
                ZXingScannerView.Margin = new Thickness((ScannerBox.Width - viewWidth) / 2, 0);
                ZXingScannerView.WidthRequest = viewWidth;
                ZXingScannerView.HeightRequest = ScannerBox.Height;
            }
            else
            {
                var viewHeight = ScannerBox.Width / _cameraAspectRatio;
                ZXingScannerView.Margin = new Thickness(0, (ScannerBox.Height - viewHeight) / 2);
                ZXingScannerView.HeightRequest = viewHeight;
                ZXingScannerView.WidthRequest = ScannerBox.Width;
            }
        }

        protected override void OnDisappearing()
        {
            ZXingScannerView.IsScanning = false;
            base.OnDisappearing();
        }

        void HandleOnScanResult(Result result)
        {
            if (BindingContext is ScanQrCodePageViewModel viewModel)
            {
                IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                platformManager.MainDispatcher.Invoke(() =>
                {
                    // Checked on the main dispatcher so that, if several results are queued, only
                    // the first one is handled.
                    if (_scanResultHandled)
                    {
                        return;
                    }
                    _scanResultHandled = true;
                    SendBackButtonPressed();
                    viewModel.FinishScanQrCode(result.Text);
                });
            }
        }

        private ZXing.Mobile.CameraResolution CameraResolutionSelector(List<ZXing.Mobile.CameraResolution> availableResolutions)
        {
            // Picks the landscape resolution with the largest area, or null if there is none.
            var result = availableResolutions.OrderByDescending(x => x.Height * x.Width).FirstOrDefault(x => x.Width > x.Height);
            if (result != null && result.Width != 0)
            {
                // Height over width of a landscape camera is the width-to-height ratio of the
                // portrait preview; for example, 1920x1080 gives 0.5625.
                var newRatio = (double)result.Height / result.Width;
                if (_cameraAspectRatio != newRatio)
                {
                    _cameraAspectRatio = newRatio;
                }
            }
            return result;
        }
    }
}
