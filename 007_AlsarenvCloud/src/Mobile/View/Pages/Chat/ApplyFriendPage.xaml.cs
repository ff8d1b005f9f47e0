/*
 * Code-behind for a XAML view whose markup is compiled at build time and loaded in the
 * constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplyFriendPage : PrimaryContentPage
    {
        public ApplyFriendPage()
        {
            // Builds the XAML layout; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
