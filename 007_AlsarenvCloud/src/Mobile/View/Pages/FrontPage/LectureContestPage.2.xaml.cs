using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels.LectureContest;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LectureContestPage : PrimaryContentPage
    {
        public LectureContestPage()
        {
            InitializeComponent();
        }

        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            // Fires within 15 units of the bottom: content 1000, viewport 600 means ScrollY ≥ 385.
            // Every Scrolled event inside that band executes ShowMoreCommand again.
            if (e.ScrollY >= (LectureScrollView.ContentSize.Height - LectureScrollView.Height - 15))
            {
                // Without this view model as context, nothing loads.
                if (this.BindingContext is LectureContestPageViewModel viewModel) 
                {
                    viewModel.ShowMoreCommand.Execute(null);
                }
            }
        }
    }
}
