/*
 * Code-behind for a chat message view that derives from MyMessageView and uses compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyExamRecordMessageView : MyMessageView
    {
        public MyExamRecordMessageView()
        {
            // Builds the elements declared in the paired XAML file; they stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
