using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.Utilities;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherExamRecordMessageView : OtherMessageView
    {
        public OtherExamRecordMessageView ()
        {
            // Loads the paired XAML, which sets IsAlsarenMessage and the card's MessageContent.
            InitializeComponent ();
        }
    }
}
