/*
 * Code-behind for a page that picks an organization. While the page is shown, it sets the soft
 * keyboard to resize the layout, and it puts back no adjustment when the page goes away. It passes
 * list taps and a hide click to the view model held in the BindingContext.
 */
using Syncfusion.ListView.XForms;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectOrganizationPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;

        public SelectOrganizationPage()
        {
            InitializeComponent();
            // The manager is fetched once from the app-wide instance, and both appearance handlers
            // use it.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            
        }

        protected override void OnAppearing()
        {
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustResize);
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // Undoes the AdjustResize set in OnAppearing, so the keyboard mode does not stay on
            // after this page.
            _platformManager.KeyboardHelper.SetInputMode(SoftInputMode.AdjustNone);
            base.OnDisappearing();
        }

        private void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Does nothing if the binding context is not this view model or the tapped item is not
            // an OrganizationInfo.
            var viewModel = BindingContext as SelectOrganizationPageViewModel;
            if (viewModel != null)
            {
                var org = e.ItemData as OrganizationInfo;
                if (org != null)
                {
                    viewModel.SeletedCommand.Execute(org);
                }
            }
        }

        private void OnHideClick(object sender, System.EventArgs e)
        {
            var viewModel = BindingContext as SelectOrganizationPageViewModel;
            if (viewModel != null)
            {
                // Hides the add-organization view only through the view model's bound flag.
                viewModel.IsAddOrganizationViewVisible = false;
            }
        }
    }
}
