/*
 * A content view for one comment row; its code-behind only builds the XAML-defined layout and adds
 * no logic of its own.
 */
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommentRowView : ContentView
    {
        public CommentRowView()
        {
            InitializeComponent();
        }
    }
}
