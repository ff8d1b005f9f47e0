/*
 * Manages the tabs of one exam record's detail view. The constructor starts the list with only the
 * reports tab and subscribes to the exam record manager's go-to-report-list event. Setting
 * IsFinished then adds or removes the exam data and local images tabs around the reports tab. It
 * also pushes its value to the reports tab and to a flag on the client manager, and reselects the
 * first tab. The go-to-report-list event selects the third tab when there is one.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Models;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    public class ExamRecordDetailViewModel : TabControlViewModel
    {
        private readonly ExamDatasViewModel _examDatasViewModel;
        private readonly LocalExamImagesViewModel _localExamImagesViewModel;
        private readonly ReportsTabItemViewModel _reportsTabItemViewModel;
        private readonly Alsaren.vCloud.Common.Client.Managers.Interfaces.IAccountManager _accountManager;
        
        bool _isFinished = false;
        public bool IsFinished
        {
            get { return _isFinished; }
            // Removing and inserting are guarded, so repeated sets leave no duplicates. Example
            // from the constructor's list [reports]: setting false inserts local images at Count -
            // 1 = 0, giving [local images, reports], then exam data at 0, giving [exam data, local
            // images, reports]. Setting true then gives [exam data, reports].
            set
            {
                _isFinished = value;

                if (_isFinished)
                {

                    TabItems.Remove(_localExamImagesViewModel);
                    _vCloudClientManager.Remedical.IfChangeDescriptionOfTabItem = true;
                }
                else
                {
                    _vCloudClientManager.Remedical.IfChangeDescriptionOfTabItem = false;

                    if (!TabItems.Contains(_localExamImagesViewModel))
                    {
                        TabItems.Insert(TabItems.Count - 1, _localExamImagesViewModel);
                    }

                    if (!TabItems.Contains(_examDatasViewModel))
                    {
                        TabItems.Insert(0, _examDatasViewModel);
                    }
                }
                // Runs on both branches, so the reports tab and the selected tab follow every set,
                // even one that repeats the current value.
                _reportsTabItemViewModel.IsFinished = _isFinished;
                SelectedTabItem = TabItems.FirstOrDefault();
            }
        }
        public ExamDatasViewModel ExamDatasViewModel
        {
            get
            {
                return _examDatasViewModel;
            }
        }

        public ReportsTabItemViewModel ReportsTabItemViewModel
        {
            get { return _reportsTabItemViewModel; }
        }

        public ExamRecordDetailViewModel() : base()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _examDatasViewModel = new ExamDatasViewModel(this);
            _localExamImagesViewModel = new LocalExamImagesViewModel();
            _reportsTabItemViewModel = new ReportsTabItemViewModel();
            TabItems.Add(_reportsTabItemViewModel);

            _examRecordManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Managers.Interfaces.IExamRecordManager>();
            _examRecordManager.OnGotoReportListHandler += _examRecordManager_OnGotoReportListHandler;
        }

        private void _examRecordManager_OnGotoReportListHandler(object sender, EventArgs e)
        {
            // Index 2 is the reports tab only in the three-tab layout of an unfinished record;
            // with two tabs or fewer the selection stays as it is.
            if (TabItems.Count > 2)
            {
                SelectedTabItem = TabItems[2];
            }
        }

        private IvCloudClientManager _vCloudClientManager;
        private IExamRecordManager _examRecordManager;
        /// <summary>
        /// Disposes every tab currently in TabItems (a copy: a tab may leave the list while it is
        /// disposed). A tab removed by IsFinished before is not in the list and is not disposed here.
        /// </summary>
        protected override void DoDispose()
        {
            foreach (TabItemViewModel item in this.TabItems.ToList())
            {
                item.Dispose();
            }
        }
    }
}
