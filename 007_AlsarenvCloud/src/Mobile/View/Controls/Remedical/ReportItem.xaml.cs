/*
 * Code-behind for a compiled XAML content view whose layout comes from its paired markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.Utilities.Converts;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportItem : ContentView
    {
        public ReportItem()
        {
            // Builds the elements declared in XAML; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
