/*
 * Shows a popup that tracks an upgrade package download and, optionally, a patch step, then closes
 * itself and runs the install callback. While the page is on screen it listens to the upgrader's
 * Dowloading, DownloadFinished and Patching events. Each handler updates the progress bar and
 * percentage text through the main dispatcher. A finished download either hands the version to the
 * patch callback and waits for patch progress, or closes at once and installs. A failed download
 * shows the confirm button, which closes the popup without installing.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UfileDownloadNewVersionPage
    {
        #region field
        private readonly string _version;
        private readonly Action<string> _patchAction;
        private readonly Action _installAction;
        private readonly IPlatformManager _platformManager;
        private readonly IUpgraderShower _upgraderShower;
        #endregion


        #region method
        /// <summary>
        /// The patch callback is optional. When it is null, a finished download goes straight to
        /// install.
        /// </summary>
        public UfileDownloadNewVersionPage(string version, IUpgraderShower upgraderShower, Action installAction, Action<string> patchAction = null)
        {
            _installAction = installAction;
            _patchAction = patchAction;
            _version = version;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _upgraderShower = upgraderShower;
            InitializeComponent();
            Message.Text = version + " " + TranslateHelper.Translate("Downloading");

            CloseWhenBackgroundIsClicked = false;//组织点击其他区域关闭当前页面
            BtnConfirm.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            // Handlers are attached here and detached in OnDisappearing, so events reach this page
            // only while it is shown.
            _upgraderShower.Dowloading += OnDowloadingUpgradePackage;
            _upgraderShower.DownloadFinished += OnDownloadUpgradePackageFinished;
            _upgraderShower.Patching += OnPatchingChanged;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _upgraderShower.Dowloading -= OnDowloadingUpgradePackage;
            _upgraderShower.DownloadFinished -= OnDownloadUpgradePackageFinished;
            _upgraderShower.Patching -= OnPatchingChanged;
            base.OnDisappearing();
        }

        private void OnDownloadUpgradePackageFinished(object sender, PackageDownloadArgs args)
        {
            // All label and progress-bar changes in these handlers run inside the main
            // dispatcher's Invoke.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                if (args.Finished)
                {
                    ProgressBarDownload.ProgressTo(1, 50, Easing.Linear);
                    DownlaodPercent.Text = "100";
                    // With a patch callback, the bar and percentage reset to zero so they can show
                    // patch progress. Closing then waits for OnPatchingChanged to report 1.
                    if (_patchAction != null)
                    {
                        ProgressBarDownload.ProgressTo(0, 50, Easing.Linear);
                        Message.Text = _version + " " + TranslateHelper.Translate("CheckingVersion");
                        DownlaodPercent.Text = "0";
                        _patchAction(_version);
                        return;
                    }
                    ClosedPage(true);

                }
                else
                {
                    // On failure the page stays open, and the hidden confirm button becomes the
                    // only way out.
                    Message.Text = TranslateHelper.Translate("NewVersionDownloadFailed");
                    BtnConfirm.IsVisible = true;
                }
            });
        }

        private void OnPatchingChanged(object sender, double d)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    ProgressBarDownload.ProgressTo(d, 50, Easing.Linear);
                    // The fraction is scaled and truncated. For example, d = 0.456 gives 45.6,
                    // which becomes 45.
                    var progress = (int)(100 * d);
                    DownlaodPercent.Text = progress.ToString();

                    // Patch progress at or above 1 closes the popup and triggers install.
                    if (d >= 1)
                    {
                        ClosedPage(true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"OnDowloadingUpgradePackage ex: {ex}");
                }
            });
        }

        /// <summary>
        /// Pops the top popup first and calls the install callback only after that pop completes.
        /// Any exception from either step is logged rather than rethrown, because this method is
        /// async void.
        /// </summary>
        private async void ClosedPage(bool install = true)
        {
            try
            {
                await PopupNavigation.Instance.PopAsync();
                if (install)
                {
                    _installAction?.Invoke();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ClosedPage ex: {e}");
            }
        }

        private void OnDowloadingUpgradePackage(object sender, double d)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                try
                {
                    ProgressBarDownload.ProgressTo(d, 50, Easing.Linear);
                    var progress = (int)(100 * d);
                    DownlaodPercent.Text = progress.ToString();
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"OnDowloadingUpgradePackage ex: {e}");
                }
            });
        }

        #endregion

        /// <summary>
        /// Passes false, so the popup closes and the install callback is not called.
        /// </summary>
        private void BtnConfirm_OnClicked(object sender, EventArgs e)
        {
            ClosedPage(false);
        }
    }
}
