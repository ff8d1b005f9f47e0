/*
 * Code-behind for a compiled-XAML MyMessageView subtype whose constructor only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Training.Messages.My
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyEmoticonMessageView : MyMessageView
    {
            public MyEmoticonMessageView()
            {
                // Builds the controls declared in the paired XAML; without it the view stays
                // empty.
                InitializeComponent();
            }
        }
}
