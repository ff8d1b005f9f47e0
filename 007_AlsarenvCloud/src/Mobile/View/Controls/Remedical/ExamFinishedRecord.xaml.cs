/*
 * A Xamarin.Forms view for a finished exam record that passes its bound record view model to
 * ShowMenu listeners when its menu is clicked.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamFinishedRecord : ContentView
    {
        /// <summary>
        /// The sender is this view.
        /// </summary>
        public event EventHandler<ExamRecordViewModel> ShowMenu;

        public ExamFinishedRecord()
        {
            InitializeComponent();
        }

        private void OnMenuClick(object sender, EventArgs e)
        {
            // Clicks are ignored while BindingContext is null or another type.
            if (BindingContext is ExamRecordViewModel recordVm)
            {
                ShowMenu?.Invoke(this, recordVm);
            }
        }
    }
}
