/*
 * Hosts a camera view limited to QR codes, reads a login code from the first scan, sends it to the
 * service to authenticate a PC session, and then pops the page off the navigation stack. The
 * constructor builds the scanner, sizes it on Android, subscribes to device orientation changes
 * and starts scanning. HandleOrientation resizes the scanner on iOS and sets GridOpacity from the
 * orientation. ScanPage_OnScanResult checks the scanned text for a prefix chosen by the app
 * package, then calls AuthenticatePCByQRCode. OnDisappearing stops the scanner, releases the
 * camera on Android, makes the main web view visible again and clears
 * VCloudHelper.Instance.ScannerPage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using vCloud.Resources;
using Plugin.DeviceOrientation;
using vCloud.Utils;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Interfaces;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;
using Plugin.Multilingual;
using System.ComponentModel;
using Plugin.DeviceOrientation.Abstractions;
using vCloud.Pages;

namespace vCloud.Pages
{
    public partial class QRLoginScannerPage : ContentPage, INotifyPropertyChanged
    {

        private ZXing.Net.Mobile.Forms.ZXingScannerView scannerView;
        /// <summary>
        /// Set by the first scan result and not reset anywhere here, so one page instance acts on
        /// at most one scanned code.
        /// </summary>
        private bool scanResultHandled;
        /// <summary>
        /// Defaults to 0.0; HandleOrientation sets it to 0 in portrait and 0.5 in landscape.
        /// </summary>
        public static readonly BindableProperty GridOpacityProperty = BindableProperty.Create("GridOpacity", typeof(double), typeof(QRLoginScannerPage), 0.0, BindingMode.OneWay, null, null, null, null);
        private LocalizedResources localizedResources;
        /// <summary>
        /// The setter raises this class's PropertyChanged so that bindings against the page, which
        /// is its own BindingContext, pick up a new resource set.
        /// </summary>
        public LocalizedResources Resources
        {
            get { return localizedResources; }
            set
            {
                localizedResources = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Resources)));
            }
        }

        private string locale;
        public string Locale
        {
            get { return locale; }
            set
            {
                locale = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Locale)));
            }
        }
        public double GridOpacity
        {
            get { return (double)GetValue(GridOpacityProperty); }
            set { SetValue(GridOpacityProperty, value); OnPropertyChanged(); }
        }

        /// <summary>
        /// Uses CallerMemberName, so a call from the GridOpacity setter reports "GridOpacity"
        /// without passing the name.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string property = null)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public QRLoginScannerPage()
        {
            InitializeComponent();
            // Makes the page its own binding source, so XAML can bind to GridOpacity, Resources
            // and Locale.
            BindingContext = this;
            try
            {
                // scannerView is still null at this point, so on iOS the resize step inside
                // HandleOrientation throws and is caught there; only the GridOpacity part takes
                // effect on this first call.
                HandleOrientation(Plugin.DeviceOrientation.CrossDeviceOrientation.Current.CurrentOrientation);
                // The cast throws if MainPage is not a NavigationPage; this inner catch keeps that
                // from skipping the scanner setup below.
                try
                {
                    ((NavigationPage)Application.Current.MainPage).BarBackgroundColor = Color.FromHex("#586987");
                    ((NavigationPage)Application.Current.MainPage).BarTextColor = Color.White;
                }
                catch (Exception e)
                {

                }


                Plugin.DeviceOrientation.CrossDeviceOrientation.Current.OrientationChanged += Current_OrientationChanged;
                // Uses the parent of the current resource culture, so a culture such as "tr-TR"
                // loads resources for "tr".
                Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
                Locale = CrossMultilingual.Current.CurrentCultureInfo.Name;
                NavigationPage.SetBackButtonTitle(this, "Vazgeç");

                // Only QR codes are decoded, with TryHarder on, inverted images off and no
                // auto-rotation; analysis starts after a 50 ms delay.
                scannerView = new ZXing.Net.Mobile.Forms.ZXingScannerView
                {
                    Options = new MobileBarcodeScanningOptions
                    {
                        InitialDelayBeforeAnalyzingFrames = 50,
                        PossibleFormats = new List<BarcodeFormat>()
                        {
                            ZXing.BarcodeFormat.QR_CODE
                        },
                        UseNativeScanning = true,
                        TryInverted = false,
                        TryHarder = true,
                        AutoRotate = false
                    }
                };

                scannerView.OnScanResult += ScanPage_OnScanResult;
                ScannerContainer.Children.Add(scannerView);
                // On Android the size is fixed once here: a display of 1080 by 1920 with a navbar
                // height of 48 gives a view of 1080 by 1872.
                if (Device.RuntimePlatform == Device.Android)
                {
                    int navHeight = DependencyService.Get<IDeviceInfo>().NavbarHeight();
                    scannerView.WidthRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Width;
                    scannerView.HeightRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Height - navHeight;
                }
                // Scanning starts only after OnScanResult is attached and the view is in the
                // container.
                scannerView.IsScanning = true;
                scannerView.IsAnalyzing = true;
            }
            catch (Exception e)
            {

            }

        }

        private void Current_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            HandleOrientation(e.Orientation);
        }

        /// <summary>
        /// On iOS the scanner is resized on every orientation change; orientations other than the
        /// four portrait and landscape values leave GridOpacity unchanged.
        /// </summary>
        private void HandleOrientation(DeviceOrientations orientation)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                try
                {
                    int navHeight = DependencyService.Get<IDeviceInfo>().NavbarHeight();
                    scannerView.WidthRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Width;
                    scannerView.HeightRequest = DependencyService.Get<IDeviceInfo>().DisplaySize().Height - navHeight;
                }
                catch (Exception e)
                {

                }
            }

            if (orientation == DeviceOrientations.Portrait ||
   orientation == DeviceOrientations.PortraitFlipped)
            {
                GridOpacity = 0;
            }
            if (orientation == DeviceOrientations.Landscape ||
                orientation == DeviceOrientations.LandscapeFlipped)
            {
                GridOpacity = 0.5;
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

        /// <summary>
        /// Queues the pop on the main thread, so it can be called from a background thread.
        /// </summary>
        public void Close()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage.Navigation.PopAsync();
            });
        }

        /// <summary>
        /// Unsubscribes before stopping the scanner and then nulls the field, so a second call
        /// skips this block. The progress HUD is shown only on Android but dismissed on every
        /// platform after a 1000 ms delay.
        /// </summary>
        protected override async void OnDisappearing()
        {
            DependencyService.Get<IDeviceInfo>().Log("closing");
            Device.BeginInvokeOnMainThread(() =>
            {
                VCloudHelper.Instance.MainWebView.IsVisible = true;
            });
            if (Device.RuntimePlatform == Device.Android)
            {
                DependencyService.Get<IProgressHUD>().ShowMessage();
            }

            if (scannerView != null)
            {
                scannerView.OnScanResult -= ScanPage_OnScanResult;
                scannerView.IsScanning = false;
                scannerView = null;
            }
            if (Device.RuntimePlatform == Device.Android)
            {
                // Runs after IsScanning is set to false, so the camera is released once the view
                // has stopped using it.
                DependencyService.Get<ICameraUtil>().TryReleaseCamera();
            }

            VCloudHelper.Instance.ScannerPage = null;

            base.OnDisappearing();
            await Task.Delay(1000);
            DependencyService.Get<IProgressHUD>().Dismiss();
        }

        /// <summary>
        /// Raised by the scanner for each decoded frame, possibly off the UI thread, which is why
        /// all UI work below is queued to the main thread.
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
                // The check and authentication are queued first and the pop is queued right after,
                // so the page can close before authentication ends; alerts go to MainPage, not
                // this page.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (!string.IsNullOrEmpty(result?.Text))
                    {
                        bool? isvalidqrtext;
                        string keytext;
                        // The expected key depends on the app package; for any other package
                        // keytext stays null, but it is only read when the text is valid.
                        if (VCloudPackageInfo.PackageName == VCloudPackageInfo.VCLOUD)
                        {
                            isvalidqrtext = result?.Text.Contains("vcloudlogincode=");
                            keytext = "vcloudlogincode=";
                        }
                        else if (VCloudPackageInfo.PackageName == VCloudPackageInfo.IXLANIX)
                        {
                            isvalidqrtext = result?.Text.Contains("dogalogincode=");
                            keytext = "dogalogincode=";
                        }
                        else
                        {
                            isvalidqrtext = false;
                            keytext = null;
                        }

                        if (isvalidqrtext == true)
                        {
                            // Removes the first keytext.Length characters:
                            // "vcloudlogincode=ABC123" gives "ABC123".
                            string code = result?.Text.Remove(0, keytext.Length);
                            // A false result shows the generic failure alert; a true result shows
                            // nothing here.
                            bool isValid = await new ServiceClient().AuthenticatePCByQRCode(code);
                            if (!isValid)
                            {
                                var resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
                                await Application.Current.MainPage.DisplayAlert(resources["ScanQRCodeTabTitle"], resources["GenericFailureMessage"], "Tamam");
                            }
                        }
                        else
                        {
                            var resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
                            await Application.Current.MainPage.DisplayAlert(resources["ScanQRCodeTabTitle"], resources["InvalidQRCode"], "Tamam");
                        }
                    }
                });

                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.PopAsync();
                });

            }
            catch (Exception e)
            {
                // scanResultHandled is already true by this point, so later scans are still
                // ignored after this alert.
                Application.Current.MainPage.DisplayAlert("", "Lütfen tekrar deneyin.", "Tamam");
            }
        }

        /// <summary>
        /// Sets the app-wide culture and raises PropertyChanged with "Item", the name used to
        /// refresh indexer bindings.
        /// </summary>
        private void OnCultureChanged(object s, CultureChangedMessage ccm)
        {
            CrossMultilingual.Current.CurrentCultureInfo = ccm.NewCultureInfo;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item"));
        }

    }
}
