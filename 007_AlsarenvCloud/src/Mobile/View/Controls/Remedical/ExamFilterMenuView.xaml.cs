/*
 * Sets the bound view model's exam record filter from two menu taps, one choosing to-do records
 * and one choosing checked records, then raises ExamMenuTapped with the tapped button's text. Each
 * handler updates the view model before raising the event.
 */
using System;
using Rg.Plugins.Popup.Services;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamFilterMenuView : ContentView
    {
        /// <summary>
        /// Carries the tapped button's ItemTextContent, or null when the sender is not an
        /// ImageItemButton.
        /// </summary>
        public event EventHandler<string> ExamMenuTapped;
        public ExamFilterMenuView()
        {
            InitializeComponent();
        }

        private void OnToDoTapped(object sender, EventArgs e)
        {
            ImageItemButton itemButton = sender as ImageItemButton;

            RemedicalTabViewModel vm = BindingContext as RemedicalTabViewModel;
            // If the BindingContext is not a RemedicalTabViewModel, the filter stays unchanged but
            // the event still fires.
            if (vm != null)
            {
                vm.Filter.ExamRecordState = RecordFilterType.Todo;
            }
            OnExamMenuTapped(itemButton?.ItemTextContent);
        }

        private void OnFinishTapped(object sender, EventArgs e)
        {
            ImageItemButton itemButton = sender as ImageItemButton;

            RemedicalTabViewModel vm = BindingContext as RemedicalTabViewModel;
            if (vm != null)
            {
                vm.Filter.ExamRecordState = RecordFilterType.Checked;
                // Only this handler touches IsTodoMenu; OnToDoTapped does not set it back to true.
                vm.IsTodoMenu = false;
            }
            OnExamMenuTapped(itemButton?.ItemTextContent);
        }

        private void OnExamMenuTapped(string title)
        {
            // Raises nothing when no handler is subscribed.
            ExamMenuTapped?.Invoke(this, title);
        }
    }
}
