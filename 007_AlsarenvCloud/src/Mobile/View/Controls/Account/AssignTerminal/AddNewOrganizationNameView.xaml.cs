/*
 * Code-behind for a compiled XAML view that slides itself vertically when its focus and unfocus
 * handlers fire.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewOrganizationNameView : ContentView
    {
        public AddNewOrganizationNameView()
        {
            InitializeComponent();
        }

        void OnFocused(object sender, FocusEventArgs e)
        {
            // TranslateTo targets an absolute offset, not a relative one, so repeated focus events
            // leave the view at -10.
            this.TranslateTo(0, -10, 250);
        }
        void OnUnFocused(object sender, FocusEventArgs e)
        {
            this.TranslateTo(0, 10, 250);
        }
    }
}
