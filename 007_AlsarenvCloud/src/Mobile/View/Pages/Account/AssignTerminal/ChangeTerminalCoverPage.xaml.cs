/*
 * Code-behind for a compiled XAML page deriving from PrimaryContentPage; it only loads its markup.
 */
using Alsaren.vCloud.Mobile.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeTerminalCoverPage : PrimaryContentPage
    {
        public ChangeTerminalCoverPage()
        {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }
    }
}
