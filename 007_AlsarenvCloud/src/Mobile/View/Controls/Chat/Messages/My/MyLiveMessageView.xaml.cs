/*
 * Chat message view extending MyMessageView, with its XAML markup compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class MyLiveMessageView : MyMessageView {
        public MyLiveMessageView () {
            // Builds the elements declared in the paired XAML file.
            InitializeComponent ();
        }
    }
}
