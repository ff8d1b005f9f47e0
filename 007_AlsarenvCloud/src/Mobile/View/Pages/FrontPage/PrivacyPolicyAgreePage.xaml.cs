/*
 * Privacy policy agreement page whose back button, on Android and unless FromClosedRequest is set,
 * shuts the application down through the platform manager before the base back handling runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.XForms.Buttons;

using Device = Xamarin.Forms.Device;

using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyAgreePage : PrimaryContentPage
    {
        #region 构造函数

        public PrivacyPolicyAgreePage()
        {
            InitializeComponent();
        }

        #endregion
  

        protected override bool OnBackButtonPressed()
        {
            if (!FromClosedRequest)
            {
                // Only Android triggers shutdown; other platforms get the base behaviour
                // unchanged.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                        platformManager.ApplicationShutdown();
                        break;

                    default:
                        break;
                }
            }

            // Every path reaches this line, including after ApplicationShutdown, so the base
            // result is always returned.
            return base.OnBackButtonPressed();
        }
    }
}
