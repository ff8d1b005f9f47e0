/*
 * Code-behind for a Xamarin.Forms page built entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailPage : PrimaryContentPage
    {
        public CourseDetailPage()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
