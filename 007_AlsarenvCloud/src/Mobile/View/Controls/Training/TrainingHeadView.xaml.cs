/*
 * Code-behind for a Grid-based control whose layout comes from XAML compiled at build time.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingHeadView : Grid
    {
        public TrainingHeadView()
        {
            // Builds the XAML-declared children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
