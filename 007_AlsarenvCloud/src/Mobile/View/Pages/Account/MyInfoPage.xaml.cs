/*
 * Account info page that resizes the layout for the soft keyboard only while it is on screen,
 * through a platform manager taken once from the shared app manager.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.Interfaces;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class MyInfoPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;

        public MyInfoPage()
        {
            InitializeComponent();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// 页面出现时调用
        /// </summary>
        protected override void OnAppearing()
        {
            // Resize mode shrinks the content above the keyboard instead of panning it.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
            base.OnAppearing();
        }

        /// <summary>
        /// 页面消失时调用
        /// </summary>
        protected override void OnDisappearing()
        {
            // Sets pan mode on leaving, whatever mode was active before this page appeared.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustPan);
            base.OnDisappearing();
        }
    }
}
