/*
 * Grid control that turns on the experimental RadioButton flag, loads its XAML, and re-raises
 * subject changes as NetResetScrollView for scroll resetting.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnswerContestView : Grid
    {
        public AnswerContestView()
        {
            Xamarin.Forms.Device.SetFlags(new[] { "RadioButton_Experimental" });
            InitializeComponent();
        }
        public void OnCurrentSubjectChanged(object sender, EventArgs e)
        {
            // Raised with this control as sender, not the original sender; skipped when nothing is
            // subscribed.
            NetResetScrollView?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler NetResetScrollView;
    }
}
