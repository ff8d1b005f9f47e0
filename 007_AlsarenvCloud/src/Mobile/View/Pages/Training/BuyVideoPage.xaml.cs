/*
 * Code-behind for a compiled XAML page that clears its bound view model's IsVisible flag when the
 * back button is pressed.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyVideoPage
    {
        public BuyVideoPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // The as cast yields null for an unset or differently typed binding context, and the
            // flag is then left unchanged.
            var viewModel = BindingContext as BuyVideoViewModel;
            if (viewModel != null)
            {
                viewModel.IsVisible = false;
            }
            // The base implementation still decides whether the press is handled.
            return base.OnBackButtonPressed();
        }
    }
}
