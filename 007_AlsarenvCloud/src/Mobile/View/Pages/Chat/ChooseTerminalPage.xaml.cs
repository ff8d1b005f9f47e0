/*
 * A Xamarin.Forms page that ties terminal setup to its visibility, asking its view model to
 * initialize terminals whenever it appears and to uninitialize them whenever it disappears.
 */
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChooseTerminalPage : PrimaryContentPage
    {
        public ChooseTerminalPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // If the binding context is unset or of another type, the cast yields null and nothing
            // is initialized.
            var viewModel = this.BindingContext as ChooseTerminalPageViewModel;
            viewModel?.InitTerminals();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            var viewModel = this.BindingContext as ChooseTerminalPageViewModel;
            viewModel?.UnInitTerminals();
        }
    }
}
