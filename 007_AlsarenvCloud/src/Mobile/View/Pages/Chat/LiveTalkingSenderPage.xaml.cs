/*
 * Declares a chat page, derived from PrimaryContentPage, whose only code is a constructor that
 * builds its XAML-compiled layout.
 */
namespace Alsaren.vCloud.Mobile.View.Pages.Chat {
    using Alsaren.vCloud.Mobile.View.Controls.Common;
    using Alsaren.vCloud.Mobile.Utilities.Converts;
    using Alsaren.vCloud.Mobile.Utilities;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveTalkingSenderPage : PrimaryContentPage {
        # pragma warning disable 1591
        public LiveTalkingSenderPage() {
            // Loads the compiled XAML into this page, so named elements from it are only set after
            // this call.
            InitializeComponent();
        }
    }
}
