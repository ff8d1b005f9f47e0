/*
 * Code-behind for a XAML-compiled chat view built on Common.TabbedView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAddressView : Common.TabbedView
    {
        public UserAddressView()
        {
            // Builds the XAML-declared children; without it the view stays empty.
            InitializeComponent();
        }
    }
}
