/*
 * Code-behind for a page that loads its compiled XAML and sends the ScrollContent view back to its
 * top-left corner when this handler runs.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnswerContestPage : PrimaryContentPage
    {
        public AnswerContestPage()
        {
            InitializeComponent();
        }

        #region private method

        private void AnswerContestView_NetResetScrollView(object sender, EventArgs e)
        {
            // Jumps straight to the top without animation; the returned task is not awaited.
            ScrollContent.ScrollToAsync(0, 0, false);
        }

        #endregion
    }
}
