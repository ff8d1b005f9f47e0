/*
 * Shows a contacts page that checks permissions on a background task, then either navigates back
 * through the main dispatcher or loads contacts.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Xamarin.Forms.Xaml;
namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsListPage : PrimaryContentPage
    {
        public ContactsListPage()
        {
            InitializeComponent();

            ViewModel = new ContactsListPageViewModel();

            // The constructor returns before the permission check or the data load finishes.
            Task.Run(() =>
            {
                var vm = (ContactsListPageViewModel)ViewModel;
                if (!vm.GetHavePermissions())
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    // With no platform manager registered, the page stays open and loads nothing.
                    platformManager?.MainDispatcher.Invoke(() =>
                    {
                        SendBackButtonPressed();
                    });
                }
                else
                {
                    // This load runs on the background task, not the main thread.
                    vm.LoadData();
                }
            });
        }
    }
}
