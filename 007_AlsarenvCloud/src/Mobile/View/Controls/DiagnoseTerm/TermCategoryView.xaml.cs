/*
 * Turns a tap on a Syncfusion list into a selection plus a CategoryItemClick event; the event
 * carries empty arguments, so subscribers must read the chosen item from the list's SelectedItem.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.DiagnoseTerm {
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class TermCategoryView : Xamarin.Forms.ContentView {
        
        public event System.EventHandler CategoryItemClick;
        public TermCategoryView() {
            this.InitializeComponent();
        }

        void OnCategoryItemSelected(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var list = sender as Syncfusion.ListView.XForms.SfListView;
            if (list != null)
            {
                list.SelectedItem = e.ItemData;
                // A tap whose item data is null clears the selection and raises no event.
                if (list.SelectedItem == null) return;
                CategoryItemClick?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
}
