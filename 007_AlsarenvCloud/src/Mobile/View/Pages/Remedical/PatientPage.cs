/*
 * A Xamarin.Forms page built on PrimaryContentPage, with its XAML compiled at build time.
 */
namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientPage : PrimaryContentPage
    {
        public PatientPage()
        {
            // Loads the companion XAML, so named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
