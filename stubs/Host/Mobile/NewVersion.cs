// stubs/Host — MainActivity's part in the upgrade check (OnUpgradePackageFound and the pages it shows): a newer
// version shows the new-version note; confirming resets the system settings and shows the download page while the
// upgrader downloads the package, then the package is installed; a manual check with none says the version is the
// latest, a failed one says so. Installing is the phone's: a stand-in that says the installer opens the package.
using System;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.Interface;
using Alsaren.vCloud.Mobile.View.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Stubs.Host.Mobile
{
    public static class NewVersion
    {
        static IUpgrader _upgrader;

        public static void Attach()
        {
            var upgrader = AppManager.Instance.GetManager<IvCloudClientManager>().Upgrader;
            upgrader.NewVersionFound += OnUpgradePackageFound;
            _upgrader = upgrader;
        }

        static void OnUpgradePackageFound(object sender, NewVersionFoundEventArgs e)
        {
            Logger.WriteLineInfo($"OnUpgradePackageFound checkStatus:{e.VersionCheckStatus},IsManualCheck:{e.IsManualCheck}");
            var checkStatus = e.VersionCheckStatus;
            if (checkStatus == VersionCheckStatus.NewVersionFounded)
                PopupNewVersion(e, false);
            else if (checkStatus == VersionCheckStatus.NewVersionDownloaded)
                PopupNewVersion(e, true);
            else if (checkStatus == VersionCheckStatus.NoNewerVersionFound && e.IsManualCheck)
                CloseLoadingPopPage("CurrentIsLatestVersion");
            else if (checkStatus == VersionCheckStatus.CheckFailed && e.IsManualCheck)
                CloseLoadingPopPage("CheckVersionFailed");
        }

        // The note page: a downloaded package installs on confirming, else it is downloaded first.
        static void PopupNewVersion(NewVersionFoundEventArgs e, bool downloaded)
        {
            var packageInfo = e.PackageInfo;
            if (packageInfo == null)
            {
                Logger.WriteLineError("PopupNewVersion error:packageInfo is null");
                return;
            }

            var content = new StringBuilder();
            content.AppendLine($"{TranslateHelper.Translate("FoundNewVersion")} {packageInfo.Version}");
            if (!string.IsNullOrEmpty(packageInfo.Description))
                content.AppendLine(packageInfo.Description);
            if (e.IsManualCheck)
                CloseLoadingPopPage(null);
            var forced = packageInfo.UpgadeType == UpgradeTypeEnum.Forced;
            Device.BeginInvokeOnMainThread(async () =>
            {
                var page = downloaded
                    ? new NewVersionNotePage(content.ToString(), () => forced, InstallLatestPackage)
                    : new NewVersionNotePage(content.ToString(), () => !forced, () =>
                    {
                        AppManager.Instance.GetManager<ISystemManager>().ResetSystemSetting();
                        _ = PopupNavigation.Instance.PushAsync(new DownloadNewVersionPage(packageInfo.Version.ToString(), InstallLatestPackage, null));
                        _upgrader.Download(packageInfo);
                    });
                await PopupNavigation.Instance.PushAsync(page);
            });
        }

        static void InstallLatestPackage()
        {
            var package = _upgrader.GetUpgradePackage();
            if (!string.IsNullOrEmpty(package) && File.Exists(package))
                Console.WriteLine($"(the phone's installer opens {Path.GetFileName(package)}, {new FileInfo(package).Length} bytes)");
        }

        // The manual check's "getting new version info" pop-up closes; a hint tells the result.
        static void CloseLoadingPopPage(string hint)
        {
            DependencyService.Get<IHandlerService>()?.SendCustomMessage(2, "GettingNewVersionInfo");
            if (hint != null)
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage(hint);
        }
    }
}
