/*
 * Code-behind for a chat message view based on OtherMessageView, with its XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherImageMessageView : OtherMessageView
    {
        public OtherImageMessageView()
        {
            // Builds the XAML layout; named elements are null until this runs.
            this.InitializeComponent();
        }
    }
}
