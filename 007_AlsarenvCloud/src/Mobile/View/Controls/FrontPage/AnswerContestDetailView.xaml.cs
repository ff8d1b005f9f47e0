/*
 * Grid view whose layout comes from its paired XAML, compiled at build time rather than parsed at
 * runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.FrontPage
{
    //顶部考试基础信息和开始按钮
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnswerContestDetailView : Grid
    {
        public AnswerContestDetailView()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
