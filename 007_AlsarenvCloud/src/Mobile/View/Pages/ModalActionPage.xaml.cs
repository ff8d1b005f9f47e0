/*
 * Popup page that shows one message, translated before display, and does not close when the
 * background is tapped.
 */
using Rg.Plugins.Popup.Pages;
using Alsaren.IUS.Common.Utilities;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModalActionPage : PopupPage
    {
        public ModalActionPage(string message)
        {
            InitializeComponent();
            Message.Text = TranslateHelper.Translate(message);

            // Without this, a background tap would dismiss the popup.
            CloseWhenBackgroundIsClicked = false;
        }
    }
}
