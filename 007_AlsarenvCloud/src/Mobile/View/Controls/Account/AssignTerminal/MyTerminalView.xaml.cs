/*
 * Code-behind for a stack layout whose content is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTerminalView : StackLayout
    {
        public MyTerminalView()
        {
            // Builds the children declared in the XAML; without it the layout stays empty.
            InitializeComponent();
        }
    }
}
