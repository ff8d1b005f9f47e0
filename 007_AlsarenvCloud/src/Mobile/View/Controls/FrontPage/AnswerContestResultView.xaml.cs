/*
 * Code-behind for a Grid whose layout is declared in XAML, which is compiled at build time.
 */
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnswerContestResultView : Grid
    {
        public AnswerContestResultView()
        {
            // Builds the child elements declared in XAML; without this call the Grid stays empty.
            InitializeComponent();
        }
    }
}
