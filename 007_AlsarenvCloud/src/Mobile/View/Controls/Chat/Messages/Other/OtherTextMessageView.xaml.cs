/*
 * Code-behind for a text chat message view built on OtherMessageView, with its layout defined in
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherTextMessageView : OtherMessageView
    {
        public OtherTextMessageView()
        {
            // Builds the XAML-defined children; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
