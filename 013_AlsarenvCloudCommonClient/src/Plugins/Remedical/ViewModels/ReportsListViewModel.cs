/*
 * Loads the reports of one exam record from the server and wraps each one in a ReportItemViewModel
 * for a list view. The constructor starts GetServerReports without awaiting it, so Reports is
 * empty right after construction and fills when the fetch completes. Its collection notifications
 * then update the view. Each item's begin and end actions set this page's IsBusy on the main
 * dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ReportsListViewModel : BasePageViewModel,IReportsListViewModel
    {
        private string _examRecordId;
        private readonly INewReportManager _reportManager;
        public ObservableCollection<ReportItemViewModel> Reports { get; private set; }
        public ExamRecordViewModel ExamViewModel { get; set; }

        private ReportItemViewModel _selectedReport;
        public ReportItemViewModel SelectedReport
        {
            get => _selectedReport;
            // For web logins a null selection is ignored and the previous report stays selected;
            // on other platforms it clears the selection.
            set
            {
                var manager = AppManager.Instance.GetManager<IPlatformManager>();
                if (value == null && manager.LoginSource == LoginSource.Web)
                {
                    return;
                }
                _selectedReport = value;
                base.OnPropertyChanged(() => SelectedReport);
            }
        }

        public ReportsListViewModel(string examRecordId)
        {
            _examRecordId = examRecordId;
            Reports = new ObservableCollection<ReportItemViewModel>();
            _reportManager = AppManager.Instance.GetManager<INewReportManager>();
            GetServerReports();
        }

        /// <summary>
        /// This async void runs from the constructor. Any exception from the fetch or from item
        /// creation is logged here, and Reports keeps whatever items were added before the failure.
        /// </summary>
        private async void GetServerReports()
        {
                try
                {
                    Logger.WriteLineDebug("GetServerReports begin _examRecordId:" + _examRecordId);

                    var reportItemList = await _reportManager.GetServerReports(_examRecordId);

                    Logger.WriteLineDebug("GetServerReports end _examRecordId:" + _examRecordId);

                    var manager = AppManager.Instance.GetManager<IPlatformManager>();
                    foreach (var reportInfo in reportItemList)
                    {
                        var reportItemViewModel = new ReportItemViewModel(reportInfo, () =>
                        {
                            manager.MainDispatcher.Invoke(() =>
                            {
                               IsBusy = true;
                            });
                        }, () =>
                        {
                             manager.MainDispatcher.Invoke(() =>
                             {
                                 IsBusy = false;
                             });
                        })
                        {
                            // Server reports are marked submitted and finished. As a result, in
                            // ReportItemViewModel.OnExecuteOpen a non-remote open of a report
                            // without a QC result shows a preview rather than the editor.
                            IsSubmited = true,
                            IsFinished = true
                        };
                        Reports.Add(reportItemViewModel);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"ReportsListViewModel -GetServerReports - error:{ex}");
                }
            
        }
        

    }
}
