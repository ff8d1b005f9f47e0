/*
 * A Xamarin.Forms settings page that keeps the user on the page while the client upgrader reports
 * an active download, showing a hint message instead of navigating back; in every other state the
 * default back handling applies.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SystemSettingPage : PrimaryContentPage
    {
        public SystemSettingPage ()
        {
            InitializeComponent ();
        }

        protected override bool OnBackButtonPressed()
        {
            IvCloudClientManager iclientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            if (iclientManager.Upgrader.CurrentCheckStatus == VersionCheckStatus.Downloading)
            {
                var uimanager = AppManager.Instance.GetManager<IUIManager>();
                uimanager.ShowHintMessage("CannotInterruptDownloading");
                // Returning true marks the back press as handled, so the page stays open until the
                // status leaves Downloading.
                return true;
            }
            else
                return base.OnBackButtonPressed();
        }
    }
}
