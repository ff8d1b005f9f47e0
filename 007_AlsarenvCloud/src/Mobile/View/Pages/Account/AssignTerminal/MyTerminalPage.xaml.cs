/*
 * Code-behind for a terminal list page that passes user actions on to view models. List taps run
 * commands on the tapped item's view model, while QR scan results and menu state go through the
 * page view model taken from BindingContext.
 */
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;

namespace Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTerminalPage : PrimaryContentPage
    {
        private readonly IPlatformManager _platformManager;

        public MyTerminalPage()
        {
            InitializeComponent();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        }

        /// <summary>
        /// Fully qualified because Syncfusion also defines an ItemTappedEventArgs; this handler is
        /// for a Xamarin.Forms tap event.
        /// </summary>
        private void OnDeleteItem(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // The as-cast yields null for any other item type, so the null-conditional call below
            // does nothing.
            var deleteItem = e.Item as MyTerminalItemViewModel;
            deleteItem?.RemoverUserTerminalCommand.Execute(null);

        }

        private void TermianlMenuView_OnSancResult(object sender, ScanTerminalQrCodeArgs e)
        {
            var viewModel = BindingContext as MyTerminalPageViewModel;
            // Only the scanned terminal name is passed on; a missing or different BindingContext
            // drops the scan.
            viewModel?.OnScanQrCodeCommand(e.TerminalName);
        }

        protected override void OnDisappearing()
        {
            var viewModel = BindingContext as MyTerminalPageViewModel;
            if (viewModel != null)
            {
                //關閉功能選單
                if (viewModel.IsTerminalMenuVisible)
                {
                    // Clearing the flag on leaving means the menu is not still open if the page is
                    // shown again.
                    viewModel.IsTerminalMenuVisible = false;
                }
            }
            base.OnDisappearing();
        }

        private void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Rows whose data is not a MyTerminalItemViewModel are ignored.
            if(e.ItemData is MyTerminalItemViewModel item)
            {
                item.ChangeTerminalInfoCommand.Execute(null);
            }
            
        }
    }
}
