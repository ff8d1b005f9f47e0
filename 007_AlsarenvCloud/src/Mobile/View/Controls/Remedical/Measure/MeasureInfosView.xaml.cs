/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasureInfosView : ContentView
    {
        public MeasureInfosView()
        {
            // Builds the XAML-defined content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
