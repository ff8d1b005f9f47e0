/*
 * A Xamarin.Forms content view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactCell : ContentView
    {
        public ContactCell()
        {
            // Builds the views declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
