/*
 * Keeps the screen awake and its brightness locked while this terminal video page is in use, then
 * restores normal screen status. Which hooks do this depends on IsIos16: otherwise appearing turns
 * it on and disappearing turns it off; on iOS 16, a binding context change turns it on and the
 * close handler turns it off. Both managers are fetched once from AppManager when the page is
 * constructed.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Xamarin.Forms.Xaml;
using EventArgs = System.EventArgs;

namespace Alsaren.vCloud.Mobile.View.Pages.Live
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalVideoPage
    {
        private readonly IScreenStatusManager _screenStatusManager;
        private readonly IPlatformManager _platformManager;

        public TerminalVideoPage()
        {
            InitializeComponent();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }
        protected override void OnAppearing()
        {
            // Skipped on iOS 16, where OnBindingContextChanged turns the wake state on instead.
            if (!_platformManager.IsIos16)
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.WakeForScreen);
                _platformManager.LockScreenBright = true;
            }
            base.OnAppearing();
        }

        protected override void OnBindingContextChanged()
        {
            // The iOS 16 counterpart of OnAppearing; OnClose undoes it.
            if (_platformManager.IsIos16)
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.WakeForScreen);
                _platformManager.LockScreenBright = true;
            }
            base.OnBindingContextChanged();
        }

        protected override void OnDisappearing()
        {
            if (!_platformManager.IsIos16)
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.Normal);
                _platformManager.LockScreenBright = false;
            }
            base.OnDisappearing();
        }
        private void OnClose(object sender, EventArgs e)
        {
            // Restored before SendBackButtonPressed, because on iOS 16 OnDisappearing does not
            // restore it.
            if (_platformManager.IsIos16)
            {
                _screenStatusManager.ChangeScreenStatus(ScreenStatus.Normal);
                _platformManager.LockScreenBright = false;
            }
            SendBackButtonPressed();
        }
    }
}
