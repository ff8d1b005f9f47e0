/*
 * Mirrors the consultation report manager's report collection as a tab of report item view models
 * kept in descending UpdateTime order. The constructor subscribes to ReportInfosCollectionChanged
 * and DoDispose unsubscribes. Each change removes reports by id, inserts new ones at their place
 * by update time, and recomputes which reports show the QC logo. It then publishes Reports as the
 * client manager's ConsultationReports, the list that ConsultationReportItemViewModel reads for
 * quality-control previews.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationReportsTabItemViewModel : TabItemViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly IConsultationReportManager _consultationReportManager;

        public ObservableCollection<ConsultationReportItemViewModel> Reports { get; private set; }

        private ConsultationReportItemViewModel _selectedReport;
        public ConsultationReportItemViewModel SelectedReport
        {
            get { return _selectedReport; }
            set
            {
                if (_selectedReport != value)
                {
                    _selectedReport = value;
                    OnPropertyChanged(() => this.SelectedReport);
                }
            }
        }

        public ConsultationReportsTabItemViewModel()
            : base("Report")
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _consultationReportManager = AppManager.Instance.GetManager<IConsultationReportManager>();
            this.Reports = new ObservableCollection<ConsultationReportItemViewModel>();
            // The handler may run off the UI thread, so every change to Reports inside it goes
            // through the main dispatcher.
            _consultationReportManager.ReportInfosCollectionChanged += this.OnReportInfosCollectionChanged;
        }

        private void OnReportInfosCollectionChanged(object sender, CollectionChangedArgs<ConsultationReportInfo> e)
        {
            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // Only the first match from the end is removed for each removed info.
                        for (var i = Reports.Count - 1; i >= 0; i--)//为了倒序删除
                        {
                            if (Reports[i].ReportInfo.Id == item.Id)
                            {
                                Reports.RemoveAt(i);
                                break;
                            }
                        }
                    });
                }
            }

            if (e.AddedItems != null)
            {
                var addedItemCount = e.AddedItems.Count();
                for (var i = 0; i < addedItemCount; i++)
                {
                    var item = e.AddedItems.ElementAt(i);
                    // Infos whose id is already present are skipped, so a repeated add does not
                    // create duplicates.
                    if (Reports.FirstOrDefault(c => c.Id == item.Id) == null)
                    {
                        ConsultationReportItemViewModel reportItemViewModel = null;
                        var index = 0;
                        var reportType = item.ElementValues[ElementTag.ReportType].GetValue().ToString();
                        var updateTime = Convert.ToDateTime(item.ElementValues[ElementTag.UpdateTime].GetValue());
                        // The report-type element decides IsSubmited: LocalReport means not yet
                        // submitted, and any other type counts as submitted. The begin and end
                        // actions toggle IsBusy on the main dispatcher.
                        if (reportType == Managers.vCloudClient.ReportType.LocalReport.ToString())
                        {
                            reportItemViewModel = new ConsultationReportItemViewModel(
                                        item,
                                        () => _platformManager.MainDispatcher.Invoke(() => IsBusy = true),
                                        () => _platformManager.MainDispatcher.Invoke(() => IsBusy = false))
                            {
                                IsSubmited = false
                            };
                        }
                        else
                        {
                            reportItemViewModel = new ConsultationReportItemViewModel(
                                item,
                                () => _platformManager.MainDispatcher.Invoke(() => IsBusy = true),
                                () => _platformManager.MainDispatcher.Invoke(() => IsBusy = false))
                            {
                                IsSubmited = true
                            };
                        }
                        // The new item goes right after the last report updated later than it.
                        // With updates at 10:00, 9:00 and 8:00, an 8:30 report is inserted at
                        // index 2. With no later report it goes first, at index 0.
                        var lastGreaterThanUpdateTime = Reports.LastOrDefault(x => x.UpdateTime > updateTime);
                        if (lastGreaterThanUpdateTime != null)
                        {
                            index = Reports.IndexOf(lastGreaterThanUpdateTime) + 1;
                        }
                        if (reportItemViewModel != null)
                        {
                            _platformManager.MainDispatcher.Invoke(() => Reports.Insert(index, reportItemViewModel));
                        }
                    }
                }
            }

            // The logo shows only for reports that are Qualified or UnQualified, and is recomputed
            // for all items on every change.
            foreach (var item in Reports)
            {
                if (item.ReportInfo.QualifiedState == (int)Protocol.Infrastructures.QualifiedState.Qualified || item.ReportInfo.QualifiedState == (int)Protocol.Infrastructures.QualifiedState.UnQualified)
                {
                    item.IfShowQCLogoOnReport = true;
                }
                else
                {
                    item.IfShowQCLogoOnReport = false;
                }
            }
            // The same collection instance is assigned each time, so readers see later changes
            // too.
            this._cloudClientManager.Report.ConsultationReports = this.Reports;
        }

        protected override void DoDispose()
        {
            // Unsubscribing stops a disposed tab from reacting to report changes.
            _consultationReportManager.ReportInfosCollectionChanged -= OnReportInfosCollectionChanged;
        }
    }
}
