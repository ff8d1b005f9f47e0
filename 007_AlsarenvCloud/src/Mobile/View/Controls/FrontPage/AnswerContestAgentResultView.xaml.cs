/*
 * Code-behind for a Grid view whose layout comes from XAML compiled at build time.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AnswerContestAgentResultView : global::Xamarin.Forms.Grid {
        public AnswerContestAgentResultView() {
            // Builds the XAML-defined children, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
