/*
 * Code-behind for a StackLayout whose content is defined in XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatMoreFeatureView : Xamarin.Forms.StackLayout
    {
        public ChatMoreFeatureView()
        {
            // Builds the XAML-defined children, so named elements are usable only after this call.
            InitializeComponent();
        }
    }
}
