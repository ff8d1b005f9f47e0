/*
 * Xamarin.Forms page with build-time-compiled XAML whose disposal releases RotateImage before
 * running the base class's disposal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageDisplayPage
    {
        public ImageDisplayPage()
        {
            InitializeComponent();
        }

        public override void Dispose()
        {
            RotateImage.Dispose();
            base.Dispose();
        }
    }
}
