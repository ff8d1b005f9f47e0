/*
 * Code-behind for a Xamarin.Forms ControlTab whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.LoginAndRegister
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhoneRegisterView : ControlTab
    {
        public PhoneRegisterView()
        {
            // Builds the controls declared in the paired XAML; they are unusable until this runs.
            InitializeComponent();
        }
    }
}
