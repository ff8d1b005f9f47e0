/*
 * Code-behind for a view that derives from MyMessageView and has its XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTextMessageView : MyMessageView
    {
        public MyTextMessageView()
        {
            // Builds the controls declared in the paired XAML, so this must run before they are
            // used.
            InitializeComponent();
        }
    }
}
