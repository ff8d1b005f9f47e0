/*
 * Code-behind for a view pairing a label with an SfCheckBox: tapping the label flips the checkbox,
 * and each checkbox state change is written back to the bound SubjectItemViewModel.
 */
using System;
using Syncfusion.XForms.Buttons;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Option : ContentView
    {
        public Option()
        {
            // Set before InitializeComponent so the flag is already in effect when the XAML builds
            // its controls.
            Device.SetFlags(new string[] { "RadioButton_Experimental" });
            InitializeComponent();
        }
        private void OnLableClick(object sender, EventArgs e)
        {
            var label = sender as Label;

            if (label?.BindingContext is SubjectItemViewModel viewModel)
            {
                // Only flips the checkbox; the resulting state change runs OnCheckStateChanged,
                // which updates the view model.
                CheckBoxView.IsChecked = !viewModel.IsChecked;
            }
        }

        private void OnCheckStateChanged(object sender, StateChangedEventArgs e)
        {
            var checkbox = sender as SfCheckBox;

            if (checkbox?.BindingContext is SubjectItemViewModel viewModel)
            {
                // An indeterminate (null) state is stored as unchecked.
                if (e.IsChecked.HasValue && e.IsChecked.Value)
                {
                    viewModel.SetCheckState(true);
                }
                else
                {
                    viewModel.SetCheckState(false);
                }
            }
        }
    }
}
