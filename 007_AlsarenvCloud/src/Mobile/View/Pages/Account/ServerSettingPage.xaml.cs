/*
 * Switches the soft keyboard to pan mode while this page is shown and to no adjustment once it
 * leaves, through the platform manager fetched from AppManager at construction.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServerSettingPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;

        public ServerSettingPage()
        {
            InitializeComponent();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        protected override void OnAppearing()
        {
            // Pan mode shifts the window so the focused entry stays above the keyboard.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustPan);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustNothing);
            base.OnDisappearing();
        }
    }
}
