/*
 * Runs the live-talking receiver page: on appearing it records its screen status, and before
 * showing it calls PopPage when the top modal page is a course-live or terminal video page.
 */
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Alsaren.vCloud.Mobile.View.Pages.Training;
using Alsaren.vCloud.Mobile.View.Pages.Live;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.Utilities.Converts;

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveTalkingReceiverPage : PrimaryContentPage
    {
        public LiveTalkingReceiverPage()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            IChatLiveManager chatManager = AppManager.Instance.GetManager<IChatLiveManager>();
            base.OnAppearing();

            // The status is changed only when it differs, so reappearing while already in this
            // state leaves it untouched.
            IScreenStatusManager screenManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            if (screenManager.CurrentScreenStatus != ScreenStatus.LiveTalkingReceiverPageInvoking)
            {
                //Modify Current Screen Status
                screenManager.ChangeScreenStatus(ScreenStatus.LiveTalkingReceiverPageInvoking);
            }
        }

        public override System.Threading.Tasks.Task ShowPageAsync()
        {
            // LastOrDefault yields the most recently pushed modal page, or null on an empty stack;
            // both type checks then fail and nothing is popped.
            Page modalStackFirstPage = Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
            if (modalStackFirstPage?.GetType() == typeof(CourseLivePage) ||
                modalStackFirstPage?.GetType() == typeof(TerminalVideoPage))
            {
                this.PopPage();
            }
            // The base show runs in every case, after any pop.
            return base.ShowPageAsync();
        }
    }
}
