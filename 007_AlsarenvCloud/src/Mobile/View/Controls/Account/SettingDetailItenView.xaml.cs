/*
 * Code-behind for a XAML-compiled view based on TabbedView; its constructor only loads the XAML
 * layout.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingDetailItenView : TabbedView
    {
        public SettingDetailItenView()
        {
            // Builds the controls declared in the paired XAML file; without this call the view
            // stays empty.
            InitializeComponent();
        }
    }
}
