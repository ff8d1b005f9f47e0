/*
 * Ties the reports page to its view model. When the exam view model reports that finishing an exam
 * record has ended, the page simulates a back press. Appearing and disappearing each pass an
 * opened state to the reports list.
 */
using System;

using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportsPage
    {
        public ReportsPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The handler is attached only when the binding context is a ReportsTabItemViewModel;
            // any other context is ignored.
            if (BindingContext is ReportsTabItemViewModel viewModel)
            {
                viewModel.ExamViewModel.ExamRecordFinishEnded += OnExamRecordFinishEnded;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Appearing passes false and disappearing passes true, so the list's state changes
            // each time the page is shown or left.
            ReportsList.SetPageOpenedState(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ReportsList.SetPageOpenedState(true);
        }

        private void OnExamRecordFinishEnded(object sender, EventArgs e)
        {
            // Runs the page's own back-button handling, so the page leaves as if the user had
            // pressed back.
            SendBackButtonPressed();
        }
    }
}
