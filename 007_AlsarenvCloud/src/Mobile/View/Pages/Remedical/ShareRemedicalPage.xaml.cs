/*
 * Page that runs its view model's search whenever the binding context is set, and hands a
 * send-back event to the inherited SendBackButtonPressed.
 */
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareRemedicalPage : PrimaryContentPage
    {
        private RemedicalTabViewModel _viewModel;

        public ShareRemedicalPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any other context type leaves _viewModel null, so the search below is skipped.
            _viewModel = BindingContext as RemedicalTabViewModel;
            // Runs again on every later context change, with no command parameter.
            _viewModel?.SearchCommand.Execute(null);
        }

        private void OnSendBack(object sender, System.EventArgs e)
        {
            SendBackButtonPressed();
        }
    }
}
