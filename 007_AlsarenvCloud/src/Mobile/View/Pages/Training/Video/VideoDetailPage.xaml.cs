/*
 * Page code-behind whose XAML is compiled at build time and loaded by the constructor.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Training.Video
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoDetailPage : PrimaryContentPage
    {
        public VideoDetailPage()
        {
            // Creates the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
