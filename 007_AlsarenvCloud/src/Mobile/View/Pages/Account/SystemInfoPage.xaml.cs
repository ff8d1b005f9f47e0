/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SystemInfoPage : PrimaryContentPage
    {
        public SystemInfoPage()
        {
            // Builds the XAML-declared content; named controls stay null until this runs.
            this.InitializeComponent();
        }
    }
}
