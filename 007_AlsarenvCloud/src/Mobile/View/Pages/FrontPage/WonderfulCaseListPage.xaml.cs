/*
 * Page whose constructor builds its XAML and gets the UI manager from the app-wide manager
 * registry; each time its view model changes, it runs the base handling and then shows a tip
 * dialog saying that cases are shared by uploading them from a computer.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Mobile.View.Pages;
using Alsaren.IUS.Common.Client.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WonderfulCaseListPage : PrimaryContentPage
    {
        public WonderfulCaseListPage()
        {
            InitializeComponent();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
        }
        IUIManager _uiManager;
        /// <summary>
        /// Being async void, callers return before the dialog finishes and cannot await it.
        /// </summary>
        protected override async void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            await _uiManager.ShowMessageBoxAsync("Tips", "If you’d like to share your cases, please download FIS App in your computer and upload the cases." + "Download address:https://www.downloads.example");
        }
    }
}
