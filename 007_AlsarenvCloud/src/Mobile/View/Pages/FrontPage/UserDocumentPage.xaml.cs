

/*
 * Code-behind for a Xamarin.Forms page whose only logic is building its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserDocumentPage : PrimaryContentPage
    {
        public UserDocumentPage()
        {
            // Creates the controls declared in the paired XAML; without this call they are never
            // built.
            InitializeComponent();
        }
    }
}
