/*
 * Code-behind for a XAML-defined control derived from TabbedView, with its markup compiled at
 * build time.
 */
namespace Alsaren.vCloud.Mobile.View.Controls.Common
{ 
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckableItem : TabbedView
    {
        public CheckableItem()
        {
            // Builds the elements declared in the paired XAML, so it must run before any named
            // element is used.
            InitializeComponent();
        }
    }
}
