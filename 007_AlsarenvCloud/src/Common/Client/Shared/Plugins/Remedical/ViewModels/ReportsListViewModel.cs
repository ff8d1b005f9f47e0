/*
 * Loads the server-side reports of one exam record into a list of report items. The constructor
 * starts the load without awaiting it, so Reports is empty at first and fills once the server call
 * returns. Every item is marked submitted and finished, so opening one while connected shows the
 * preview page. Each item's begin and end callbacks set IsBusy on the main dispatcher. Load
 * failures are only logged.
 */
using System;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 服务器检查记录的VM
    /// </summary>
    public class ReportsListViewModel : BasePageViewModel, IReportsListViewModel
    {
        private readonly string _examRecordId;
        private readonly INewReportManager _reportManager;
        private ReportItemViewModel _selectedReport;
        public ObservableCollection<ReportItemViewModel> Reports { get; private set; }
        public ExamRecordViewModel ExamViewModel { get; set; }

        /// <summary>
        /// On a mobile-device login a null assignment is ignored and the previous selection kept;
        /// elsewhere null clears it, and any accepted value raises a notification even if
        /// unchanged.
        /// </summary>
        public ReportItemViewModel SelectedReport
        {
            get => _selectedReport;
            set
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                if (value == null && platformManager.LoginSource == LoginSource.MobileDevice)
                {
                    return;
                }

                _selectedReport = value;
                OnPropertyChanged(() => SelectedReport);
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
        /// async void started from the constructor; if the call throws, the error is logged and
        /// Reports keeps whatever was added before the failure.
        /// </summary>
        private async void GetServerReports()
        {
            try
            {
                Logger.WriteLineDebug("GetServerReports begin _examRecordId:" + _examRecordId);
                var reports = await _reportManager.GetServerReports(_examRecordId);
                Logger.WriteLineDebug("GetServerReports end _examRecordId:" + _examRecordId);
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                foreach (var report in reports)
                {
                    var item = new ReportItemViewModel(report, () =>
                    {
                        // Begin and end callbacks marshal IsBusy onto the main dispatcher, so an
                        // item can toggle the page's busy state from any thread.
                        platformManager.MainDispatcher.Invoke(() => IsBusy = true);
                    }, () =>
                    {
                        platformManager.MainDispatcher.Invoke(() => IsBusy = false);
                    })
                    {
                        // IsFinished = true makes ReportItemViewModel.OnExecuteOpen choose the
                        // preview page for every server report listed here.
                        IsSubmited = true,
                        IsFinished = true
                    };

                    Reports.Add(item);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ReportsListViewModel -GetServerReports - error:{e}");
            }
        }
    }
}
