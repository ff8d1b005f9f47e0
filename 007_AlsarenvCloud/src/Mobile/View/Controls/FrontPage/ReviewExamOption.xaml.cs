/*
 * Code-behind for a XAML content view; it only loads the compiled markup, adding no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReviewExamOption : ContentView
    {
        public ReviewExamOption()
        {
            // Builds the children declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
