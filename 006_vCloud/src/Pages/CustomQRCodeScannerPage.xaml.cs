/*
 * Shows a camera QR scanner page with a manual-entry tab and hands the resulting code to the
 * shared main web view before closing. The constructor builds the scanner view, subscribes to
 * orientation changes and starts scanning. Orientation events resize the view on iOS and set
 * GridOpacity for the XAML to bind to. A scan result or a manual code is written to
 * VCloudHelper.Instance.MainWebView.QRCode, and the page is popped. OnDisappearing stops the
 * scanner, releases the camera on Android and clears the helper's reference to this page.
 */
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using ZXing.Common;
using Xamarin.Forms;
using vCloud.Utils;
using System;
using vCloud.Utils.Results;
using System.Threading.Tasks;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using vCloud.Resources;
using System.Runtime.CompilerServices;
using Plugin.Multilingual;
using System.ComponentModel;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Interfaces;

namespace vCloud.Pages
{
    public partial class CustomQRCodeScannerPage : Controls.CustomTabbedPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor and set to null in OnDisappearing, so the tab handler checks
        /// it for null before use.
        /// </summary>
        private ZXingScannerView scannerView;
        /// <summary>
        /// Never reset, so each page instance acts on at most one scan result.
        /// </summary>
        private bool scanResultHandled;
        LocalizedResources localizedResources;

        /// <summary>
        /// Raises this class's PropertyChanged so bindings to Resources re-read it after
        /// assignment.
        /// </summary>
        public LocalizedResources Resources
        {
            set
            {
                localizedResources = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Resources)));
            }
            get
            {
                return localizedResources;
            }
        }

        string locale;
        public string Locale
        {
            set
            {
                locale = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Locale)));
            }
            get
            {
                return locale;
            }
        }

        /// <summary>
        /// Defaults to 0.0 and binds two-way; HandleOrientation writes 0 or 0.5 into it.
        /// </summary>
        public static readonly BindableProperty GridOpacityProperty =
       BindableProperty.Create(nameof(GridOpacity), typeof(double), typeof(CustomQRCodeScannerPage), 0.0, BindingMode.TwoWay);

        public double GridOpacity
        {
            get { return (double)GetValue(GridOpacityProperty); }
            // Stores the value as a bindable property and also raises this class's own
            // PropertyChanged event.
            set
            {
                SetValue(GridOpacityProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName supplies the caller's name, so a call from the GridOpacity setter
        /// raises a change for "GridOpacity".
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public CustomQRCodeScannerPage()
        {
            InitializeComponent();

            // The page is its own binding context, so XAML bindings resolve against Resources,
            // Locale and GridOpacity here.
            BindingContext = this;

            try
            {
                // Sets GridOpacity for the starting orientation before any OrientationChanged
                // event arrives.
                HandleOrientation(CrossDeviceOrientation.Current.CurrentOrientation);

                try
                {

                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#586987");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                }
                catch (Exception ex)
                {
                }

                // The subscription keeps HandleOrientation running on every later rotation.
                CrossDeviceOrientation.Current.OrientationChanged += Current_OrientationChanged;

                Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
                Locale = CrossMultilingual.Current.CurrentCultureInfo.Name;

                NavigationPage.SetBackButtonTitle(this, "Vazgeç");

                // Decoding is limited to QR_CODE, and frame analysis waits 50 ms after scanning
                // starts.
                var options = new MobileBarcodeScanningOptions
                {
                    InitialDelayBeforeAnalyzingFrames = 50,
                    PossibleFormats = new System.Collections.Generic.List<BarcodeFormat>
                    {
                        BarcodeFormat.QR_CODE
                    },
                    UseNativeScanning = true
                };

                scannerView = new ZXingScannerView();

                // options is the same object the view now holds, so the TryInverted, TryHarder and
                // AutoRotate values set below still reach it.
                scannerView.Options = options;

                options.TryInverted = false;
                options.TryHarder = true;
                options.AutoRotate = false;

                // The handler is removed again in OnDisappearing before scannerView is set to
                // null.
                scannerView.OnScanResult += ScanPage_OnScanResult;

                ScannerContainer.Children.Add(scannerView);

                // On Android the size is set only here, from the display size minus the navigation
                // bar height; on iOS HandleOrientation sets it on each rotation.
                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                {
                    int navbarHeight = DependencyService.Get<IDeviceInfo>().NavbarHeight();
                    scannerView.WidthRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Width;
                    scannerView.HeightRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Height - navbarHeight;
                }

                // Scanning starts only after the view is configured, sized and placed in
                // ScannerContainer.
                scannerView.IsScanning = true;
            }
            catch (Exception ex)
            {
            }
        }

        void Current_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            HandleOrientation(e.Orientation);
        }

        /// <summary>
        /// On iOS it re-reads the display size, which can change with rotation. Portrait
        /// orientations give opacity 0 and landscape ones 0.5; any other orientation leaves
        /// GridOpacity unchanged.
        /// </summary>
        void HandleOrientation(DeviceOrientations orientation)
        {
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
            {
                try
                {
                    int navbarHeight = DependencyService.Get<IDeviceInfo>().NavbarHeight();
                    scannerView.WidthRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Width;
                    scannerView.HeightRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Height - navbarHeight;
                }
                catch (Exception ex)
                {
                }
            }

            if (orientation == DeviceOrientations.Portrait || orientation == DeviceOrientations.PortraitFlipped)
            {
                GridOpacity = 0;
            }

            if (orientation == DeviceOrientations.Landscape || orientation == DeviceOrientations.LandscapeFlipped)
            {
                GridOpacity = .5;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.PopAsync();
            });

            return base.OnBackButtonPressed();
        }

        public void Close()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.PopAsync();
            });
        }

        /// <summary>
        /// Steps run in order: show the web view again, show the progress HUD on Android, detach
        /// and stop the scanner, release the camera on Android, and clear the helper's page
        /// reference. After a 1000 ms wait the HUD is dismissed on every platform.
        /// </summary>
        protected async override void OnDisappearing()
        {
            try
            {
                DependencyService.Get<IDeviceInfo>().Log("closing");

                    Device.BeginInvokeOnMainThread(() =>
                {
                    vCloud.Utils.VCloudHelper.Instance.MainWebView.IsVisible = true;
                });

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                {
                    DependencyService.Get<IProgressHUD>().ShowMessage();
                }


                if (scannerView != null)
                {
                    scannerView.OnScanResult -= ScanPage_OnScanResult;
                    scannerView.IsScanning = false;
                    scannerView = null;
                }

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                {
                    DependencyService.Get<ICameraUtil>().TryReleaseCamera();
                }

                VCloudHelper.Instance.ScannerPage = null;

                base.OnDisappearing();

                await Task.Delay(1000);

                DependencyService.Get<IProgressHUD>().Dismiss();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The pop and the parsing are posted as two separate main-thread actions, so the page
        /// starts closing before the code is handed over.
        /// </summary>
        private void ScanPage_OnScanResult(Result result)
        {
            try
            {
                // The scanner can report the same code on several frames before the page closes,
                // so only the first result closes the page and is used.
                if (scanResultHandled)
                {
                    return;
                }
                scanResultHandled = true;
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.PopAsync();
                });

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Only a non-empty text that QRCodeData accepts is handed on, and the Id it
                    // exposes is used rather than the raw text.
                    if (!string.IsNullOrEmpty(result?.Text) && QRCodeData.Instance.Parse(result.Text))
                    {
                        // Setting empty first means QRCode always changes to a different value
                        // before the Id, even when the Id equals the previous one.
                        vCloud.Utils.VCloudHelper.Instance.MainWebView.QRCode = string.Empty;
                        vCloud.Utils.VCloudHelper.Instance.MainWebView.QRCode = QRCodeData.Instance.Id;
                    }
                });
            }
            catch (Exception ex)
            {
                // Any exception while handling the result shows an alert instead of passing the
                // code on.
                Application.Current.MainPage.DisplayAlert("", "Lütfen tekrar deneyin.", "Tamam");
            }
        }

        private void OnCultureChanged(object sender, CultureChangedMessage ccm)
        {
            CrossMultilingual.Current.CurrentCultureInfo = ccm.NewCultureInfo;
            // Sets the app culture, then raises a change for the name Item rather than for a
            // specific property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item"));
        }

        /// <summary>
        /// The camera keeps running on every tab, but frames are analyzed only while the first tab
        /// is showing.
        /// </summary>
        void CustomTabbedPage_CurrentPageChanged(object sender, System.EventArgs e)
        {
            if (Children.IndexOf(CurrentPage) == 0)
            {
                if (scannerView != null)
                {
                    scannerView.IsAnalyzing = true;
                }
            }
            else
            {
                if (scannerView != null)
                {
                    scannerView.IsAnalyzing = false;
                }
            }
        }

        /// <summary>
        /// The typed text is sent as it is, without going through QRCodeData.Parse. A null or empty
        /// entry shows a warning and leaves the page open.
        /// </summary>
        async void ButtonSendCode_Clicked(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(qrCodeEntry.Text))
            {
                await Application.Current.MainPage.DisplayAlert("", AppResources.QRCodeEmptyCodeFieldWarningText, AppResources.OKButtonText);
                return;
            }

            // Uses the same clear-then-set order as the scan path, so a repeated code is still
            // written as a change.
            vCloud.Utils.VCloudHelper.Instance.MainWebView.QRCode = string.Empty;
                vCloud.Utils.VCloudHelper.Instance.MainWebView.QRCode = qrCodeEntry.Text;

                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.PopAsync();
                });
        }
    }
}
