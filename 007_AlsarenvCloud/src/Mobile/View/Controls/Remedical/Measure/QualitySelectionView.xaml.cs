/*
 * Code-behind for a XAML-compiled content view; its constructor only builds the layout defined in
 * the markup.
 */
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels.Measure;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical.Measure
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QualitySelectionView : ContentView
    {
        private MeasureDisplayPageViewModel _viewModel;

        public QualitySelectionView()
        {
            // Builds the markup-defined elements, so they exist only after this call returns.
            InitializeComponent();
        }
    }
}
