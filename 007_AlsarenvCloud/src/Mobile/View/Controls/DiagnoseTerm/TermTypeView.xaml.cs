/*
 * A pop-up style view that hides itself when the user taps it, selects an item, or taps a
 * Syncfusion list item. Nothing in this class makes it visible again.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.DiagnoseTerm
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermTypeView : ContentView
    {
        public TermTypeView()
        {
            // Builds the child elements from the compiled XAML, so it must run before they are
            // used.
            this.InitializeComponent();
        }

        private void OnTapped(object sender, EventArgs e)
        {
            this.IsVisible = false;
        }

        private void OnTemplateItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            this.IsVisible = false;
        }

        private void OnTemplateItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Hides on a tap even when the selection does not change.
            this.IsVisible = false;
        }
    }
}
