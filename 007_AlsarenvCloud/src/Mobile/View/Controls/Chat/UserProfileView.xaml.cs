/*
 * Code-behind for a Grid whose content comes from compiled XAML, loaded when constructed.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Chat {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfileView : Grid {
        public UserProfileView() {
            // Without this call, the XAML-declared children are never created and the grid stays
            // empty.
            this.InitializeComponent();
        }
    }
}
