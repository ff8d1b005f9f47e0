/*
 * Keeps the device screen from dimming only while this page is on screen. The platform manager is
 * resolved from the app-wide manager registry at construction, its LockScreenBright flag is set on
 * appearing and cleared on disappearing, and the close event reuses back-button handling.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    /// <summary>
    /// Remote Service Live View
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemoteServiceLiveView : PrimaryContentPage
    {
        private readonly IScreenStatusManager _screenStatusManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Constructor
        /// </summary>
        public RemoteServiceLiveView()
        {
            InitializeComponent();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // Resolved once per page instance; the appearing and disappearing overrides depend on
            // it being set here.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// On Appearing
        /// </summary>
        protected override void OnAppearing()
        {
            //開啟常亮
            _platformManager.LockScreenBright = true;

            base.OnAppearing();
        }

        /// <summary>
        /// On Disappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            //關閉常亮
            _platformManager.LockScreenBright = false;

            // Cleared on every disappearance, so pushing another page over this one also drops the
            // screen-on lock until this page reappears.
            base.OnDisappearing();
        }

        /// <summary>
        /// On Close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClose(object sender, EventArgs e)
        {
            // Routes closing through the standard back-button path, so close and hardware back
            // share one behaviour.
            SendBackButtonPressed();
        }
    }
}
