/*
 * Code-behind of a XAML-compiled OtherMessageView subclass, with all content defined in its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherTextMessageView : OtherMessageView
    {
        public OtherTextMessageView()
        {
            // Loads the paired XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
