/*
 * Runs a three-step term picker as a carousel: CategoryPage shows the templates, ApplicationPage
 * shows the chosen template's category, and ItemPage shows the chosen application. A click on a
 * step reads that step's current selection, makes it the next page's binding context, and moves
 * the carousel forward. Each back action moves one page left, and back on CategoryPage leaves the
 * picker. The page also leaves through SendBackButtonPressed when the term manager raises
 * SelectTermCompleted. It listens for that event from construction until OnDisappearing.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm.Args;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels;

using IusInterfaces = Alsaren.IUS.Common.Client.Interfaces;

namespace Alsaren.vCloud.Mobile.View.Pages.DiagnoseTerm
{
    /// <summary>
    ///      诊断术语选择页面（容器）
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermCarouselPage : CarouselPage, IusInterfaces.IPage
    {
        #region 域

        /// <summary>
        ///      术语管理器
        /// </summary>
        private readonly IDiagnosisTermManager _termManager;

        #endregion 域
        #region 构造

        /// <summary>
        ///      构造方法
        /// </summary>
        public TermCarouselPage()
        {
            InitializeComponent();
            // The manager comes from the shared AppManager, so the subscription on the next line
            // ties this page to that manager's event until OnDisappearing removes it.
            _termManager = AppManager.Instance.GetManager<IDiagnosisTermManager>();
            _termManager.SelectTermCompleted += OnSelectTermCompleted;
        }

        /// <summary>
        ///      选择术语完成
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnSelectTermCompleted(object sender, TermSelectedArgs e)
        {
            // Whichever step the selection finished on, the page leaves through the same
            // back-button handling that CategoryPage's back action uses.
            SendBackButtonPressed();
        }

        /// <summary>
        ///      可视事件
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // ViewModel is set from outside through IPage. If it is null or not a
            // TermsViewViewModel, CategoryPage keeps whatever binding context it already had.
            TermsViewViewModel viewmodel = ViewModel as TermsViewViewModel;
            if (viewmodel != null)
            {
                this.CategoryPage.BindingContext = viewmodel;
            }
        }

        /// <summary>
        ///      不可视时的事件
        /// </summary>
        protected override void OnDisappearing()
        {
            // Removes the handler added in the constructor, so later selections no longer send a
            // back press to this page.
            _termManager.SelectTermCompleted -= OnSelectTermCompleted;
            base.OnDisappearing();
        }

        #region 模板选择

        /// <summary>
        ///      模板选择
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnCategoryItemClick(object sender, EventArgs e)
        {
            // The hard cast throws if sender is not a ContentView. The null-conditional only
            // covers a null sender, and a missing or different binding context just ends the
            // click.
            TermTemplateViewModel viewmodel = ((ContentView)sender)?.BindingContext as TermTemplateViewModel;
            if (viewmodel == null)
                return;

            if (viewmodel.SelectedCategory == null)
                return;

            // The binding context is set before the page switch, so ApplicationPage shows the new
            // category as soon as it becomes current.
            ApplicationPage.BindingContext = viewmodel.SelectedCategory;
            CurrentPage = ApplicationPage;
        }

        #endregion 模板选择

        #region 专科选择

        /// <summary>
        ///      专科选择
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnApplicationItemClick(object sender, EventArgs e)
        {
            TermCategoryViewModel viewmodel = ((ContentView)sender)?.BindingContext as TermCategoryViewModel;
            if (viewmodel == null)
                return;

            if (viewmodel.SelectedApplication == null)
                return;

            // Same pattern one step further: the selected application becomes ItemPage's data,
            // then ItemPage is shown.
            ItemPage.BindingContext = viewmodel.SelectedApplication;
            CurrentPage = ItemPage;
        }

        #endregion 专科选择

        #endregion 构造
        #region 方法

        /// <summary>
        ///      异步显示页面
        /// </summary>
        public async Task ShowPageAsync()
        {
            // Pushes this page modally over the app's main page, without animation.
            await Application.Current.MainPage.Navigation.PushModalAsync(this, false);
        }

        /// <summary>
        ///      显示页面
        /// </summary>
        public void ShowPage()
        {
        }
      
        #region 返回事件

        /// <summary>
        ///      病例对应症页面返回
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnApplicationPageBack(object sender, EventArgs e)
        {
            // Back actions step exactly one page left: ItemPage to ApplicationPage,
            // ApplicationPage to CategoryPage.
            CurrentPage = CategoryPage;
        }

        /// <summary>
        ///      病例对应症项目返回事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnItemPageBack(object sender, EventArgs e)
        {
            CurrentPage = ApplicationPage;
        }

        /// <summary>
        ///      模板页面返回
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void OnCategoryPageBack(object sender, EventArgs e)
        {
            // CategoryPage has no earlier step, so its back action leaves the whole picker.
            SendBackButtonPressed();
        }

        #endregion 返回事件

        #region IPage Member

        /// <summary>
        /// Plain storage for the IPage contract. OnAppearing reads it to bind the first page.
        /// </summary>
        public IusInterfaces.IPageViewModel ViewModel
        {
            get;
            set;
        }

        void IusInterfaces.IPage.SetOnwer(IusInterfaces.IPage onwerPage)
        {
        }

        #endregion IPage Member


        #endregion 方法
    }
}
