/*
 * Grid-based view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TerminalItemView : Grid
    {
        public TerminalItemView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
         
    }
}
