/*
 * Xamarin.Forms content view whose layout and child elements come from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Live
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareDialog : ContentView
    {
        public ShareDialog()
        {
            // Builds the XAML-declared elements, so they exist only after this call.
            this.InitializeComponent();
        }
    }
}
