/*
 * Keeps a tab's report list in step with the report manager's collection-changed event, ordered
 * newest first by update time. The constructor subscribes to the event. Each event first drops
 * removed reports by Id. Added reports whose Id is already listed are then skipped, and the rest
 * are built into items and inserted by update time. Every change to Reports goes through the main
 * dispatcher. When IsFinished is true, local-type reports are not added, while server reports are
 * added either way and copy the current IsFinished flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 报告列表的tabitem的VM，tabitem指列表中的一项
    /// </summary>
    public class ReportsTabItemViewModel : TabItemViewModel, IReportsPageViewModel
    {
        private readonly INewReportManager _newReportManager;
        private readonly IPlatformManager _platformManager;

        #region Delegate

        public event EventHandler ClosedRequest;
        public event EventHandler MinimizedRequest;

        #endregion

        private ReportItemViewModel _selectedReport;


        public bool IsClosed { get; set; }

        public ObservableCollection<ReportItemViewModel> Reports { get; private set; }

        /// <summary>
        /// Same rule as in ReportsListViewModel: null is ignored on a mobile-device login and
        /// accepted elsewhere.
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

        private bool _isHideAddCommand;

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
                OnPropertyChanged(() => IsHideAddCommand);
            }
        }

        public ExamRecordViewModel ExamViewModel { get; set; }

        /// <summary>
        /// Read when each added report arrives; changing it later does not alter items already in
        /// the list.
        /// </summary>
        public bool IsFinished { get; set; }


        public ReportsTabItemViewModel() : base("Report")
        {
            _newReportManager =
                AppManager.Instance.GetManager<INewReportManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Reports = new ObservableCollection<ReportItemViewModel>();
            _newReportManager.ReportInfosCollectionChanged +=
                OnReportInfosCollectionChanged;
        }

        private void OnReportInfosCollectionChanged(object sender,
            CollectionChangedArgs<ReportInfo> e)
        {
            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    // Each removed report gets its own dispatcher call; the reverse scan removes
                    // the last item with a matching Id and returns, so only one entry per removed
                    // report goes.
                    _platformManager.MainDispatcher.Invoke(() =>
                       {

                           for (var i = Reports.Count - 1; i >= 0; i--)
                           {
                               if (Reports[i].ReportInfo.Id == item.Id)
                               {
                                   Reports.RemoveAt(i);
                                   return;
                               }
                           }
                       });
                }
            }
            ///说明：不能优化来判断每个addItem时Reports中是否已经有了，而是要先remove，再add。
            ///试下这种情况：换服务器进行预约，上个服务器上的很多检查会变成检查中(此时会add新报告)，再做其它操作，会有很多老的报告被接收到，
            ///然后此时会remove老报告，然后add新报告。这里如果先做判断处理的话，就remove成功了老报告，没有add新报告
            if (e.AddedItems != null)
            {
                // Additions run after all removals have been queued, so a report both removed and
                // re-added in one event is replaced.
                for (int i = 0; i < e.AddedItems.Count(); i++)
                {
                    var item = e.AddedItems.ElementAt(i);
                    //解决通知来时list中已经已经存在了的情况——已经存在了的话直接跳过
                    if (Reports.FirstOrDefault(c => c.Id == item.Id) != null)
                    {
                        continue;
                    }
                    ReportItemViewModel tabItem = null;
                    var index = 0;
                    var type = item.ElementValues[ElementTag.ReportType].GetValue().ToString();
                    // Convert.ToDateTime throws on a value it cannot parse; that exception leaves
                    // this handler and stops processing of the remaining added items.
                    var updateTime = Convert.ToDateTime(item.ElementValues[ElementTag.UpdateTime].GetValue());
                    if (type == Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report.ReportType.LocalReport.ToString())
                    {
                        // A local report when IsFinished is true leaves tabItem null, so nothing
                        // is inserted for it.
                        if (!IsFinished)//医生端不显示服务器端的报告，只显示本地报告
                        {
                            tabItem = new ReportItemViewModel(item, (() =>
                            {
                                _platformManager.MainDispatcher.Invoke(() => IsBusy = true);
                            }), (() =>
                                {
                                    _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
                                }))
                            {
                                IsSubmited = false,
                                IsFinished = IsFinished
                            };
                        }
                    }
                    else
                    {
                        tabItem = new ReportItemViewModel(item, (() =>
                        {
                            _platformManager.MainDispatcher.Invoke(() => IsBusy = true);
                        }), (() =>
                           {
                               _platformManager.MainDispatcher.Invoke(() => IsBusy = false);
                           }))
                        {
                            IsSubmited = true,
                            IsFinished = IsFinished
                        };
                    }
                    // Finds the last item strictly newer than the incoming one and inserts right
                    // after it; with no newer item index stays 0 and the report goes to the top.
                    // Example: times [10:00, 09:00, 08:00] and incoming 08:30: last newer is 09:00
                    // at index 1, so insert at 2, giving [10:00, 09:00, 08:30, 08:00]. An item
                    // with an equal time is not newer, so the incoming one goes before it.
                    var lastReport =
                        Reports.LastOrDefault(x => x.UpdateTime > updateTime);
                    if (lastReport != null)
                    {
                        //count != 0 而lastReport == null 表示当前要添加的Report是最老的，应该放到列表中的最后，
                        index = Reports.IndexOf(lastReport) + 1;

                    }

                    // The index is computed on the event's thread; only the insert itself runs on
                    // the dispatcher.
                    if (tabItem != null)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    Reports.Insert(index, tabItem);
                                });
                    }
                }
            }
        }


        protected override void DoDispose()
        {
            // The handler is detached only when OSType is PC; on other OS types the subscription
            // stays after dispose.
            if (_platformManager.OSType == OSType.PC)
            {
                _newReportManager.ReportInfosCollectionChanged -=
                    OnReportInfosCollectionChanged;
            }
        }

        /// <summary>
        /// Always allows leaving the tab.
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
