/*
 * Code-behind for a compiled XAML page built on PrimaryContentPage; its constructor only loads the
 * markup.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetRemarkPage : PrimaryContentPage
    {
        public SetRemarkPage()
        {
            // Builds the controls declared in the XAML, so named elements stay null before this
            // call.
            InitializeComponent();
        }
    }
}
