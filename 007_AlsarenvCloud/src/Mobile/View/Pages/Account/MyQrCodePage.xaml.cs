/*
 * Xamarin.Forms page that loads its compiled XAML layout when constructed and drops its binding
 * context each time it leaves the screen.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyQrCodePage : PrimaryContentPage
    {
        public MyQrCodePage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            // Cleared before the base call, so the page must get a new context before its bindings
            // show data again.
            BindingContext = null;
            base.OnDisappearing();
        }

    }
}
