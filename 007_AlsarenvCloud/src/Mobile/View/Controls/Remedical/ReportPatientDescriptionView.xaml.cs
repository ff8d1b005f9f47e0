/*
 * Code-behind for a compiled-XAML content view whose layout comes entirely from its paired markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPatientDescriptionView : ContentView
    {
        public ReportPatientDescriptionView()
        {
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
