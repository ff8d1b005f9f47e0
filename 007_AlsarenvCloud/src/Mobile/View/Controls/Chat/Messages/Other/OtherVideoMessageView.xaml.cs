/*
 * Code-behind for a video chat message view built on OtherMessageView, with its layout compiled
 * from XAML.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherVideoMessageView : OtherMessageView
    {
        public OtherVideoMessageView()
        {
            // Loads the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
