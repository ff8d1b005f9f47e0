/*
 * A Xamarin.Forms page that passes back-button taps to subscribers of PageBackClick and swaps
 * between AddLabel and AddGrid to open or close an add area.
 */
namespace Alsaren.vCloud.Mobile.View.Pages.DiagnoseTerm {


    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class TermItemPage : PrimaryContentPage {

        public event global::System.EventHandler PageBackClick;

        public TermItemPage() {
            this.InitializeComponent();
        }
        
        private void OnBackButtonClick(object sender, global::System.EventArgs e) {
            // Raised with the page as sender and empty args; the null check skips it when nobody
            // subscribes.
            this.PageBackClick?.Invoke(this, global::System.EventArgs.Empty);
        }
        
        private void OnAddClick(object sender, global::System.EventArgs e) {
            // These two handlers keep AddGrid and AddLabel in opposite visibility, so only one
            // shows at a time.
            this.AddGrid.IsVisible = true;
            this.AddLabel.IsVisible = false;
        }
        
        private void OnHideClick(object sender, global::System.EventArgs e) {
            this.AddGrid.IsVisible = false;
            this.AddLabel.IsVisible = true;
        }
    }
}
