/*
 * Code-behind for a content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QrCodeView : ContentView
    {
        public QrCodeView()
        {
            // Without this call, the content declared in the XAML is never created.
            InitializeComponent();
        }
    }
}
