/*
 * Keeps the tab's Reports collection in step with the report manager's ReportInfo collection. The
 * constructor subscribes to the manager's change event. OnReportInfosCollectionChanged then
 * removes and inserts ReportItemViewModel items, refreshes every item's QC-logo flag and publishes
 * the collection to the cloud client's report list. ReportItemViewModel.OnExecuteOpen copies that
 * list when it walks reports for quality control. Items with a newer UpdateTime are kept ahead of
 * older ones, and removals and inserts run on the main dispatcher. IsFinished is read each time a
 * change arrives and is copied into every new item.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Report.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ReportsTabItemViewModel : TabItemViewModel, IReportsPageViewModel
    {
        private readonly IvCloudClientManager _cloudClientManager;
        private readonly INewReportManager _newReportManager;
        private readonly IPlatformManager _platformManager;
        public event EventHandler ClosedRequest;
        public event EventHandler MinimizedRequest;
        public bool IsClosed { get; set; } = false;
        public ObservableCollection<ReportItemViewModel> Reports { get; private set; }
        private ReportItemViewModel _selectedReport;

        private bool _isHideAddCommand;
        public ReportItemViewModel SelectedReport
        {
            get => _selectedReport;
            set
            {
                // As in ReportsListViewModel, a null selection is ignored for web logins.
                var manager = AppManager.Instance.GetManager<IPlatformManager>();
                if (value == null && manager.LoginSource == LoginSource.Web)
                {
                    return;
                }
                _selectedReport = value;
                base.OnPropertyChanged(() => SelectedReport);
            }
        }

        /// <summary>
        /// 显示报告是否隐藏添加报告按钮
        /// </summary>
        public bool IsHideAddCommand
        {
            get => _isHideAddCommand;
            set
            {
                if (_isHideAddCommand == value)
                {
                    return;
                }

                _isHideAddCommand = value;
                base.OnPropertyChanged(() => IsHideAddCommand);
            }
        }

        public ExamRecordViewModel ExamViewModel { get; set; }

        public bool IsFinished { get; set; }

        public ReportsTabItemViewModel()
            : base("USReport")
        {
            _cloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _newReportManager = AppManager.Instance.GetManager<INewReportManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Reports = new ObservableCollection<ReportItemViewModel>();
                _newReportManager.ReportInfosCollectionChanged += OnReportInfosCollectionChanged;
        }

        private void OnReportInfosCollectionChanged(object sender, CollectionChangedArgs<ReportInfo> e)
        {
            if (e.RemovedItems != null)
            {
                foreach (var removeItem in e.RemovedItems)
                {
                    // Each removed report is matched by Id from the end of the list, and only the
                    // first match is removed. A removed report with no item here changes nothing.
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        for (int i = Reports.Count - 1; i >= 0; i--)
                        {
                            if (Reports[i].ReportInfo.Id == removeItem.Id)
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
                for (int i = 0; i < e.AddedItems.Count(); i++)
                {
                    var item = e.AddedItems.ElementAt(i);
                    // A report whose Id already has an item is skipped, so repeated notifications
                    // do not create duplicates.
                    if (Reports.FirstOrDefault(c => c.Id == item.Id) == null)
                    {
                        ReportItemViewModel reportItemViewModel = null;
                        int index = 0;
                        // ReportType and UpdateTime must both be present. The indexer throws on a
                        // missing key, and Convert.ToDateTime throws on a value it cannot convert.
                        var type = item.ElementValues[ElementTag.ReportType].GetValue().ToString();
                        var updateTime = Convert.ToDateTime(item.ElementValues[ElementTag.UpdateTime].GetValue());
                        // Local reports get an item, marked not submitted, only while the tab is
                        // not finished; every other type gets a submitted item. When no item is
                        // created, nothing is inserted below.
                        if (type== Managers.vCloudClient.ReportType.LocalReport.ToString())
                        {
                            if (!IsFinished)
                            {
                                reportItemViewModel = new ReportItemViewModel(item, () =>
                                {
                                    _platformManager.MainDispatcher.Invoke(() =>
                                    {
                                        IsBusy = true;
                                    });
                                }, () =>
                                {
                                    _platformManager.MainDispatcher.Invoke(() =>
                                    {
                                        IsBusy = false;
                                    });
                                })
                                {
                                    IsSubmited = false,
                                    IsFinished = IsFinished
                                };
                            }
                        }
                        else
                        {
                            reportItemViewModel = new ReportItemViewModel(item, () =>
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    IsBusy = true;
                                });
                            }, () =>
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    IsBusy = false;
                                });
                            })
                            {
                                IsSubmited = true,
                                IsFinished = IsFinished
                            };
                        }
                        // The new item goes after the last item with a strictly later UpdateTime,
                        // or at index 0 if there is none. With items at 10:05, 10:03 and 10:01, a
                        // report at 10:02 finds 10:03 at index 1 and goes to index 2. A report at
                        // 10:03 goes to index 1, ahead of the existing 10:03.
                        var find = Reports.LastOrDefault(x => x.UpdateTime > updateTime);
                        if (find != null)
                        {
                            index = Reports.IndexOf(find) + 1;
                        }
                        if (reportItemViewModel != null)
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                Reports.Insert(index,reportItemViewModel);
                            });

                        }
                    }
                }
            }
            
            // This runs on every notification, even one with nothing added or removed. Qualified
            // or UnQualified reports show the QC logo and all others hide it, overriding any value
            // set through the manager's QC-logo event.
            foreach (var report in Reports)
            {
                if (report.ReportInfo.QualifiedState == (int)QualifiedState.Qualified || report.ReportInfo.QualifiedState == (int)QualifiedState.UnQualified)
                {
                    report.IfShowQCLogoOnReport = true;
                }
                else
                {
                    report.IfShowQCLogoOnReport = false;
                }
            }

            // The cloud client's report list is given this same collection instance, so later
            // inserts and removals here are visible through it.
            _cloudClientManager.Report.Reports = Reports;
        }

        protected override void DoDispose()
        {
            // The handler is removed only on PC; on other platforms this tab stays subscribed to
            // the manager after disposal.
            if (_platformManager.OSType==OSType.PC)
            {
                _newReportManager.ReportInfosCollectionChanged -= OnReportInfosCollectionChanged;
            }
        }

        /// <summary>
        /// Leaving the tab is never blocked.
        /// </summary>
        public bool CanLeave()
        {
            return true;
        }

        public void OnClosed()
        {

        }
    }
}
