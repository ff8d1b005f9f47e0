/*
 * Toggles between a web view and a loading view, so the loading view shows while a page loads and
 * the web view shows once loading finishes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Training {
    
    
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class TrainingServiceAgreementPage : Alsaren.vCloud.Mobile.View.Pages.PrimaryContentPage {
        
        public TrainingServiceAgreementPage() {
            this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // The handlers are attached here rather than in the constructor, so the toggling only
            // starts once a binding context has been set.
            MyWebView.PageFinished += MyWebView_PageFinished;
            MyWebView.PageStarted += MyWebView_PageStarted;
            base.OnBindingContextChanged();
        }

        private void MyWebView_PageFinished(object sender, string url)
        {
            // The url argument is ignored, so every finished load reveals the web view.
            MyWebView.IsVisible = true;
            LoadingView.IsVisible = false;
        }

        private void MyWebView_PageStarted(object sender, string url)
        {
            MyWebView.IsVisible = false;
            LoadingView.IsVisible = true;
        }
    }
}
