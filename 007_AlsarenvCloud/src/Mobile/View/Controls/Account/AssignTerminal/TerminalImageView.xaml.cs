/*
 * Code-behind for a TabbedView subclass whose layout is defined in build-time compiled XAML.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Account.AssignTerminal
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Alsaren.vCloud.Mobile.View.Controls.Common;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalImageView : TabbedView
    {
        public TerminalImageView()
        {
            // Builds the XAML-declared controls; without this call the view stays empty.
            this.InitializeComponent();
        }
    }
}
