using System;
using Syncfusion.ListView.XForms;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Report.Interfaces;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels.Section;
using Alsaren.IUS.Common.Log;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Controls.Remedical
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemedicalView : Grid
    {
        /// <summary>
        /// Stays null until a RemedicalTabViewModel is bound; the handlers dereference it without a
        /// null check.
        /// </summary>
        RemedicalTabViewModel _viewModel = null;

        public RemedicalView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The "as" cast gives null rather than throwing when the context is of another type.
            _viewModel = BindingContext as RemedicalTabViewModel;
        }
        public void OnFilterDialogTapped(object sender, EventArgs e)
        {
            // Tapping the dialog backdrop only hides the dialog, while ReverseFilterDialog toggles
            // it.
            FilterDialog.IsVisible = false;
        }

        #region 执行上下文菜单

        private void OnMenuDialogTapped(object sender, EventArgs e)
        {
            // Clearing both flags closes whichever context menu is showing.
            _viewModel.IsTodoMenu = false;
            _viewModel.IsFinishMenu = false;
        }

        private void OnExamMenuTapped(object sender, String e)
        {
            // The chosen menu text becomes the title bar text before the filter dialog is toggled.
            TitleBar.TitleText = e;
            ReverseFilterDialog();
        }

        private void OnExamTitleClick(object sender, EventArgs e)
        {
            ReverseFilterDialog();
        }

        private void ReverseFilterDialog()
        {
            FilterDialog.IsVisible = !FilterDialog.IsVisible;
        }

        private void OnShowMenu(object sender, ExamRecordViewModel e)
        {
            _viewModel.SelectedExamRecord = e;
            _viewModel.IsTodoMenu = _viewModel.Filter.ExamRecordState == RecordFilterType.Todo;
        }

        /// <summary>
        /// One instance serves both OnItemTapped and OnWriteReportItemClick, so its double-click
        /// check covers taps on either.
        /// </summary>
        private readonly ClickHelper _clickHelper = new ClickHelper();
        private void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (_clickHelper.IsDoubleClick())
                return;
            var examViewModel = e.ItemData as ExamRecordViewModel;
            if (examViewModel == null)
                return;
            // The tapped row becomes the selected record (the list itself selects nothing): its
            // reports, data and a share read the selection.
            _viewModel.SelectedExamRecord = examViewModel;
            // In share mode, a tap only signals the caller through SendBackEvent. The record isn't
            // opened.
            if(_viewModel.IsInShareMode)
            {
                SendBackEvent?.Invoke(this,EventArgs.Empty);
            }
            else if(_viewModel.Filter.ExamRecordState == RecordFilterType.Todo)
            {
                ShowPatientPage(examViewModel.ExamRecord.Id);
            }
            else
            {
                ShowReportsPage(examViewModel,false);
            }
        }
        /// <summary>
        /// async void, so the tap handler returns before navigation finishes.
        /// </summary>
        async void ShowPatientPage(string examId)
        {
            PatientPageViewModel patientViewModel = new PatientPageViewModel(examId);
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
            await uiManager.ShowPageAsync<IPatientPageViewModel>(patientViewModel);
        }
        async void ShowReportsPage(ExamRecordViewModel recordViewModel,bool showAdd)
        {
            try
            {
                if (recordViewModel == null)
                    return;
                // The Reports count checked after the fetch is read from this existing tab view
                // model, not from a new one.
                ReportsTabItemViewModel reportsPageViewModel = _viewModel.ExamRecordDetail.ReportsTabItemViewModel;

                //获取报告
                reportsPageViewModel.IsHideAddCommand = !showAdd;
                INewReportManager reportManager = AppManager.Instance.GetManager<INewReportManager>();

                await reportManager.GetReortInfosAsync(recordViewModel.ExamRecord.Id);
                // With showAdd true and no reports, a new report is started through ReportCommand.
                // Otherwise the reports page opens. For example, write-report on a record with 2
                // reports opens the list with its add command visible.
                if (showAdd && !(reportsPageViewModel.Reports.Count > 0))
                {
                    //用户选择新建报告
                    IPlatformManager platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    // For a Client login, an editor page that is already open makes this return,
                    // so no second editor is started.
                    if (platformManager.LoginSource == LoginSource.Client)
                    {
                        IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                        var reportEditorPageViewModel = uiManager.GetPageViewModel<INewReportEditorPageViewModel>();
                        if (reportEditorPageViewModel != null && reportEditorPageViewModel.IsOpened)
                            return;
                    }
                    recordViewModel.ReportCommand.Execute(null);
                }
                else
                {
                    reportsPageViewModel.ExamViewModel = recordViewModel;
                    IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                    await uiManager.ShowPageAsync<IReportsPageViewModel>(reportsPageViewModel);
                }
                
                
            }
            catch (Exception e)
            {
                // Failures while fetching or navigating are logged here, because an async void
                // method has no caller to receive them.
                Logger.WriteLineError(string.Format("ShowReportsPage ex: {0}", e));
            }
        }
        private void OnWriteReportItemClick(object sender, EventArgs e)
        {
            if (_clickHelper.IsDoubleClick())
                return;
            // Uses the record that OnShowMenu or OnShowFinishedMenu stored. A null record makes
            // ShowReportsPage return early.
            ShowReportsPage(_viewModel.SelectedExamRecord, true);
        }
        #endregion
        
        private void OnShowFinishedMenu(object sender, ExamRecordViewModel e)
        {
            _viewModel.SelectedExamRecord = e;
            _viewModel.IsFinishMenu = _viewModel.Filter.ExamRecordState == RecordFilterType.Finished;

        }

        private void OnRefreshing(object sender, EventArgs e)
        {
            // Pull-to-refresh reruns the view model's search.
            _viewModel.SearchCommand.Execute(null);
        }

        /// <summary>
        /// Raised only by a row tap in share mode, with EventArgs.Empty; listeners read the tapped
        /// record from SelectedExamRecord.
        /// </summary>
        public event EventHandler SendBackEvent;
    }
}
