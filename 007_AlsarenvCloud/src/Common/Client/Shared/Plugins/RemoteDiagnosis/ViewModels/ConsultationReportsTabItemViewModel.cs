/*
 * Keeps the report tab's list of report items in step with the consultation report manager. The
 * constructor subscribes to the manager's collection-changed event, and DoDispose unsubscribes. On
 * each change, removed reports are dropped by id and new ones are inserted by update time, newest
 * first, with every change to Reports sent through the main dispatcher. Each new item gets begin
 * and end actions that toggle this tab's IsBusy. It is marked submitted unless its report type is
 * the local one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.RemoteDiagnosis.ViewModels
{
    public class ConsultationReportsTabItemViewModel : TabItemViewModel
    {
        private readonly IPlatformManager _platformManager;
        private readonly IConsultationReportManager _consultationReportManager;

        private ConsultationReportItemViewModel _selectedReport;

        public ObservableCollection<ConsultationReportItemViewModel> Reports { get; }

        public ConsultationReportItemViewModel SelectedReport
        {
            get => _selectedReport;
            set
            {
                // Assigning the item that is already selected raises no PropertyChanged.
                if (_selectedReport == value)
                    return;

                _selectedReport = value;
                OnPropertyChanged(() => SelectedReport);
            }
        }

        public ConsultationReportsTabItemViewModel() : base("Report")
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _consultationReportManager = AppManager.Instance.GetManager<IConsultationReportManager>();

            Reports = new ObservableCollection<ConsultationReportItemViewModel>();
            _consultationReportManager.ReportInfosCollectionChanged += OnReportInfosCollectionChanged;
        }

        private void OnReportInfosCollectionChanged(object sender, CollectionChangedArgs<ConsultationReportInfo> e)
        {
            if (e.RemovedItems != null)
            {
                // Each removed report is matched by id, and only the first match found from the
                // end of the list is removed. An id with no matching item changes nothing.
                foreach (var item in e.RemovedItems)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        var reportItems = Reports;
                        for (int i = reportItems.Count - 1; i >= 0; i--)
                        {
                            if (reportItems[i].ReportInfo.Id == item.Id)
                            {
                                reportItems.RemoveAt(i);
                                break;
                            }
                        }
                    });
                }
            }

            if (e.AddedItems != null)
            {
                for (int i = 0; i < e.AddedItems.Count(); i++)
                {
                    var item = e.AddedItems.ElementAt(i);
                    // A report that already has an item with this id is skipped, so a repeated add
                    // event creates no duplicates.
                    var reportVm = Reports.FirstOrDefault(c => c.Id == item.Id);
                    if (reportVm != null)
                        continue;
                    ConsultationReportItemViewModel reportItemViewModel = null;
                    int index = 0;
                    var reportType = item.ElementValues[ElementTag.ReportType].GetValue().ToString();
                    var updateTime = Convert.ToDateTime(item.ElementValues[ElementTag.UpdateTime].GetValue());
                    // The report type element is compared as text with the LocalReport enum name.
                    // Any other value counts as submitted.
                    if (reportType == Managers.Interfaces.Data.Report.ReportType.LocalReport.ToString())
                    {
                        // The begin and end actions let the item's own operations set and clear
                        // the busy state of the whole tab, switched on the main dispatcher.
                        reportItemViewModel = new ConsultationReportItemViewModel(item, () =>
                         {
                             _platformManager.MainDispatcher.Invoke(() => IsBusy = true);
                         }, () =>
                         {
                             _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
                         })
                        {
                            IsSubmited = false
                        };
                    }
                    else
                    {
                        reportItemViewModel = new ConsultationReportItemViewModel(item, () =>
                        {
                            _platformManager.MainDispatcher.Invoke(() => IsBusy = true);
                        }, () =>
                         {
                             _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
                         })
                        {
                            IsSubmited = true
                        };
                    }

                    // The new item goes after the last item updated later than it, or at index 0
                    // if there is none. With update times 10:00, 09:00 and 08:00 and a new report
                    // at 08:30, the last later item is 09:00 at index 1, so the new item goes to
                    // index 2. A report tying with 08:00 would land before that item.
                    var temp = Reports.LastOrDefault(x => x.UpdateTime > updateTime);
                    if (temp != null)
                    {
                        index = Reports.IndexOf(temp) + 1;
                    }

                    if (reportItemViewModel != null)
                    {
                        _platformManager.MainDispatcher.Invoke(() => Reports.Insert(index, reportItemViewModel));
                    }
                }

            }

        }

        protected override void DoDispose()
        {
            // Unsubscribing stops the manager from calling into this tab after disposal and drops
            // the reference that its event holds.
            _consultationReportManager.ReportInfosCollectionChanged -= OnReportInfosCollectionChanged;
        }
    }
}
