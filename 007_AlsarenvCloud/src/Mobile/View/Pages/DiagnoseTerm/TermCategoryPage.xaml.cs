/*
 * Code-behind for a Xamarin.Forms page that reveals a hidden view on a template tap and passes
 * back-button and category-item taps on to subscribers through two events.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.DiagnoseTerm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermCategoryPage : PrimaryContentPage
    {
        public event EventHandler PageBackClick;

        public event EventHandler TermCategoryItemClick;

        public TermCategoryPage()
        {
            InitializeComponent();
        }

        private void OnTemplateClick(object sender, EventArgs e)
        {
            // Nothing in this class sets it back to hidden.
            TermTypeView.IsVisible = true;
        }

        private void OnBackButtonClick(object sender, EventArgs e)
        {
            // Raised with the page itself as sender and empty arguments, not the button's.
            PageBackClick?.Invoke(this, EventArgs.Empty);
        }

        private void OnCategoryItemClick(object sender, EventArgs e)
        {
            // Forwards the tapped control and its arguments unchanged, unlike the back event.
            TermCategoryItemClick?.Invoke(sender, e);
        }
    }
}
