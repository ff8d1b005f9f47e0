/*
 * Code-behind for the training payment page: it clears the payment view model's agreement flag
 * whenever a new binding context arrives, and forces any checkbox wired to its state handler back
 * to checked.
 */
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Training
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingPaymentPage : PrimaryContentPage
    {
        public TrainingPaymentPage()
        {
            InitializeComponent();
        }

        private void PrimaryContentPage_BindingContextChanged(object sender, EventArgs e)
        {
            if (BindingContext is global::Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels.TrainingPaymentViewModel viewModel)
            {
                // Runs on every binding context change, so agreement must be given again.
                viewModel.IsAgree = false;
            }
        }

        private void ReadonlyCheckBox_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (sender is SfCheckBox check)
            {
                // Undoes any user uncheck, keeping the box checked.
                check.IsChecked = true;
            }
        }
    }
}
