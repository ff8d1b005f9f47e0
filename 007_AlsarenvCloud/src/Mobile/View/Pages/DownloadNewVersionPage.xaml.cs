/*
 * Shows the download progress of an upgrade package in a popup, then optionally a patch phase,
 * then closes the popup and runs the install callback. The page subscribes to the client manager's
 * upgrader events when it appears and unsubscribes when it disappears, and every handler updates
 * controls through the main dispatcher. Download progress shows with two decimals. A finished
 * download either hands the version to the patch action, resetting the bar, or closes at once.
 * Patch progress closes the page once it reaches 1, and a failed download shows a message and a
 * confirm button that closes without installing.
 */
using System;
using Rg.Plugins.Popup.Services;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    /// <summary>
    /// 下载新版本文件页面
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadNewVersionPage
    {
        #region Fields

        private readonly string _version;

        /// <summary>
        /// Optional; when set, a successful download is followed by a patch phase whose progress
        /// arrives through the Patching event, instead of closing straight away.
        /// </summary>
        private readonly Action<string> _patchAction;

        /// <summary>
        /// Invoked after the popup is popped, except when the close comes from the confirm button
        /// after a failed download.
        /// </summary>
        private readonly Action _installAction;

        private readonly IvCloudClientManager _clientManger;

        private readonly IPlatformManager _platformManager;

        #endregion

        #region Constructor

        public DownloadNewVersionPage(string version, Action installAction, Action<string> patchAction = null)
        {
            _installAction = installAction;
            _patchAction = patchAction;
            _version = version;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _clientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            InitializeComponent();
            Message.Text = version + " " + TranslateHelper.Translate("Downloading");
            // Tapping outside cannot dismiss the popup during the download; the confirm button,
            // hidden here, is made visible only when the download fails.
            CloseWhenBackgroundIsClicked = false;
            BtnConfirm.IsVisible = false;
        }



        #endregion

        #region Implements

        protected override void OnAppearing()
        {
            // Subscribing here and removing the same handlers in OnDisappearing stops the upgrader
            // from calling into this page's controls after the page is gone.
            _clientManger.Upgrader.Dowloading += OnDowloadingUpgradePackage;
            _clientManger.Upgrader.DownloadFinished += OnDownloadUpgradePackageFinished;
            _clientManger.Upgrader.Patching += OnPatchingChanged;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _clientManger.Upgrader.Dowloading -= OnDowloadingUpgradePackage;
            _clientManger.Upgrader.DownloadFinished -= OnDownloadUpgradePackageFinished;
            _clientManger.Upgrader.Patching -= OnPatchingChanged;
            base.OnDisappearing();
        }

        #endregion

        #region Methods

        private void OnDownloadUpgradePackageFinished(object sender, PackageDownloadArgs args)
        {
            // The handler changes UI elements, so the work is run through the main dispatcher.
            _platformManager.MainDispatcher.Invoke(
                () =>
                {
                    if (args.Finished)
                    {
                        ProgressBarDownload.ProgressTo(1, 50, Easing.Linear);
                        DownlaodPercent.Text = "100";
                        if (_patchAction != null)
                        {
                            // The bar and percentage are reset to zero so the same controls can
                            // show patch progress, which the patch action starts for this version.
                            ProgressBarDownload.ProgressTo(0, 50, Easing.Linear);
                            Message.Text = _version + " " + TranslateHelper.Translate("CheckingVersion");
                            DownlaodPercent.Text = "0";
                            _patchAction(_version);
                        }
                        else
                        {
                            ClosedPage();
                        }
                    }
                    else
                    {
                        Message.Text = TranslateHelper.Translate("NewVersionDownloadFailed");
                        BtnConfirm.IsVisible = true;
                    }
                });
        }

        /// <summary>
        /// d is a fraction of completion; for example 0.456 shows "45" because the int cast
        /// truncates, and any value of 1 or more closes the page and installs.
        /// </summary>
        private void OnPatchingChanged(object sender, double d)
        {
            _platformManager.MainDispatcher.Invoke(
                () =>
                {
                    try
                    {
                        ProgressBarDownload.ProgressTo(d, 50, Easing.Linear);
                        var percent = (int)(d * 100);
                        DownlaodPercent.Text = percent.ToString();
                        if (d >= 1)
                        {
                            ClosedPage();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($@"OnDowloadingUpgradePackage ex: {ex}");
                    }
                });
        }

        /// <summary>
        /// Pops the topmost popup with animation, then runs the install callback only when install
        /// is true; being async void, its exceptions are caught and logged here.
        /// </summary>
        private async void ClosedPage(bool install = true)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
                if (install )
                {
                    _installAction?.Invoke();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($@"ClosedPage ex: {e}");
            }
        }


        private void OnDowloadingUpgradePackage(object sender, double d)
        {
            _platformManager.MainDispatcher.Invoke(
                () =>
                {
                    try
                    {
                        ProgressBarDownload.ProgressTo(d, 50, Easing.Linear);
                        // For example d = 0.4567 gives 45.67 with "f2", unlike the whole-number
                        // percentage shown while patching.
                        var percent = d * 100;
                        DownlaodPercent.Text = percent.ToString("f2");
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($@"OnDowloadingUpgradePackage ex: {ex}");
                    }
                });
        }

        #endregion

        /// <summary>
        /// Passing false closes the popup without running the install callback after a failed
        /// download.
        /// </summary>
        private void BtnConfirm_OnClicked(object sender, EventArgs e)
        {
            ClosedPage(false);
        }
    }
}
