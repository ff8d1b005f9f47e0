/*
 * Code-behind for a page whose XAML is compiled at build time; it only builds its view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalSettingPage : PrimaryContentPage
    {
        public TerminalSettingPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
