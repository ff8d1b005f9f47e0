/*
 * Code-behind for a popup page whose layout comes from compiled XAML; it adds no logic of its own.
 */
using Rg.Plugins.Popup.Pages;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.Buttons.XForms;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentVersionNotePage : PopupPage
    {        
        public CurrentVersionNotePage()
        {
            // Builds the XAML-defined content; without this call the popup shows nothing.
            InitializeComponent();
        }
    }
}
