/*
 * Code-behind for a menu control that raises WriteReportItemClick when its write item is tapped
 * and closes the menu on either tap or button click.
 */
#region

using System;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamMenuView
    {
        public ExamMenuView()
        {
            InitializeComponent();
        }

        public event EventHandler WriteReportItemClick;

        private void OnWriteItemTapped(object sender, EventArgs e)
        {
            // Subscribers are notified before the menu flags are cleared, with this control as
            // sender.
            WriteReportItemClick?.Invoke(this, EventArgs.Empty);
            HideMenu();
        }

        private void OnButtonClicked(object sender, EventArgs e)
        {
            HideMenu();
        }

        private void HideMenu()
        {
            var model = BindingContext as RemedicalTabViewModel;
            // With no binding context, or one of another type, the menu stays as it is.
            if (model == null)
                return;
            model.IsTodoMenu = false;
            model.IsFinishMenu = false;
        }
    }
}
