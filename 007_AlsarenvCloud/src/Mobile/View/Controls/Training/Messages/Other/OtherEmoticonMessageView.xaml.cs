/*
 * Code-behind of a XAML-compiled OtherMessageView subclass that adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training.Messages.Other
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherEmoticonMessageView : OtherMessageView
    {
        public OtherEmoticonMessageView()
        {
            // Builds this view's element tree from its paired XAML markup.
            InitializeComponent();
        }
    }
}
