/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time; it adds no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddGroupMemberPage : PrimaryContentPage
    {
        public AddGroupMemberPage()
        {
            // Builds the controls declared in the XAML; the page shows nothing without it.
            InitializeComponent();
        }
    }
}
