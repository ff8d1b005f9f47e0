/*
 * Code-behind for a XAML-compiled chat message view deriving from MyMessageView; it only loads its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyImageMessageView : MyMessageView
    {
        public MyImageMessageView()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
