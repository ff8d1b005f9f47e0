/*
 * Defines a XAML-compiled page whose code only loads its declared layout.
 */
namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlterTerminalImagePage : global::Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage
    {
        public AlterTerminalImagePage()
        {
            // Builds the controls declared in the page's XAML.
            this.InitializeComponent();
        }
    }
}
