/*
 * A page whose content is defined in its XAML markup, which is compiled ahead of time.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerAssessmentVideosPage : PrimaryContentPage
    {
        public DealerAssessmentVideosPage()
        {
            // Builds the elements declared in the XAML; without this call the page shows none of
            // them.
            InitializeComponent();
        }
    }
}
