/*
 * Code-behind for a TabbedView subclass whose content comes entirely from its compiled XAML
 * markup.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoItemCell : TabbedView
    {
        public VideoItemCell()
        {
            // Builds the XAML-declared elements; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}
