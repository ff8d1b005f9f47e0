/*
 * Code-behind for a search page whose title-bar click runs the bound filter's search and then
 * sends a back-button press.
 */
using System;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamSearchPage : PrimaryContentPage
    {
        public ExamSearchPage()
        {
            InitializeComponent();
        }

        void CommonTitlebar_OnClick(object sender, EventArgs e)
        {
            // If the binding context is not a FilterViewModel, the cast gives null, so no search
            // runs but the back-button press is still sent.
            var viewModel = BindingContext as FilterViewModel;
            viewModel?.OnExecuteSearch();
            SendBackButtonPressed();
        }
    }
}
