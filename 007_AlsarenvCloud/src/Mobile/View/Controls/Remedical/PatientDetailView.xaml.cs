/*
 * Code-behind for a XAML-defined content view; its constructor only loads the compiled XAML
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientDetailView : ContentView
    {
        public PatientDetailView()
        {
            this.InitializeComponent();
        }
    }
}
