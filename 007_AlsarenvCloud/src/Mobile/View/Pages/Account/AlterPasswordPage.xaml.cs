/*
 * Shows a page backed by a new AlterPasswordViewModel and uses the platform manager's keyboard
 * helper to switch the soft-keyboard input mode to AdjustResize while the page is visible, setting
 * it to AdjustNothing when it disappears.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlterPasswordPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;

        public AlterPasswordPage()
        {
            InitializeComponent();

            // Fetched once from the AppManager singleton; both lifecycle overrides rely on it
            // being set here.
            _platformManager =
                Alsaren.vCloud.Common.Client.Managers.AppManager.Instance.GetManager<IPlatformManager>();
            ViewModel = new AlterPasswordViewModel();
        }

        protected override void OnAppearing()
        {
            // Resizing lets the layout shrink above the open keyboard.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Sets the mode to AdjustNothing when leaving, so the resize setting does not carry
            // over to other pages.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustNothing);
            base.OnDisappearing();
        }
    }
}
