/*
 * Backs the exam record search filter panel. The state and assigned-to-me settings read from one
 * filter interface and write through both the plain and the labelled filter references, which the
 * constructor sets to the same object. A positive/negative index is turned into a label list that
 * is pushed into the labelled filter. OnExecuteSearch only raises SearchHandler, and the
 * subscriber runs the query.
 */
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels
{
    /// <summary>
    /// 来源查询过滤器ViewModel
    /// </summary>
    public class FilterViewModel : AssignedTerminalsFilterViewModel, IFilterPageViewModel
    {
        /// <summary>
        /// 医学影像检视记录过滤器
        /// </summary>
        private readonly IExamRecordFilter _examRecordFilter; 
        /// <summary>
        /// Holds the same instance as _examRecordFilter. It is kept under the wider interface so
        /// that label and state values can be set on it.
        /// </summary>
        private readonly IExamRecordWithLabelsFilter _examRecordWithLabelsFilter;
        private readonly IExamDataManager _examDataManager;

        public event EventHandler ClosedRequest;
        public event EventHandler MinimizedRequest;
        /// <summary>
        /// Plain auto-properties with no change notification. Here they only satisfy the page
        /// interface.
        /// </summary>
        public bool IsBusy { get ; set ; }
        public bool IsClosed { get ; set ; }
        public event EventHandler SearchHandler;
        /// <summary>
        /// 医疗检视记录状态
        /// </summary>
        public Alsaren.vCloud.Protocol.Infrastructures.RecordFilterType ExamRecordState
        {
            get
            {
                return _examRecordFilter.ExamRecordState;
            }
            set
            {
                // Changing the record state also clears the current selection, so ids picked under
                // the old state are not carried into the new result set.
                if (_examRecordFilter.ExamRecordState != value)
                {
                    _examRecordWithLabelsFilter.ExamRecordState = value;
                    _examRecordFilter.ExamRecordState = value;
                    OnPropertyChanged(() => ExamRecordState);
                    _examDataManager?.SelectedIds.Clear();
                }
            }
        }

        /// <summary>
        /// 过滤时是否仅显示分配给我的检查记录
        /// </summary>
        public bool AssignedToMe
        {
            get { return _examRecordFilter.AssignedToMe; }
            set
            {
                if (_examRecordFilter.AssignedToMe != value)
                {
                    _examRecordWithLabelsFilter.AssignedToMe = value;
                    _examRecordFilter.AssignedToMe = value;
                    OnPropertyChanged(() => AssignedToMe);
                }
            }
        }

        private int _selectedPositiveIndex;
        /// <summary>
        /// Maps the index to labels as 0 = no label, 1 = "Positive", 2 = "Negative". For example,
        /// setting 2 leaves CustomLabels as ["Negative"].
        /// </summary>
        public int SelectedPositiveItemIndex
        {
            get
            {
                return _selectedPositiveIndex;
            }
            set
            {
                if (_selectedPositiveIndex != value)
                {
                    //如果用户不选select None就会一直没有作用域不清空
                    CustomLabels.Clear();

                    _selectedPositiveIndex = value;
                    OnPropertyChanged(() => SelectedPositiveItemIndex);
                    //0 select None / 1 Positive / 2 Negative
                    if (_selectedPositiveIndex == 1)
                    {
                        CustomLabels.Add("Positive");

                    }
                    else if (_selectedPositiveIndex == 2)
                    {
                        CustomLabels.Add("Negative");
                    }
                }
                // Runs on every set, even when the index did not change, so the filter always
                // receives the current list.
                _examRecordWithLabelsFilter.CustomLabels = CustomLabels;
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the list already exists when
        /// the constructor sets the index.
        /// </summary>
        private List<string> CustomLabels = new List<string>();

        public FilterViewModel(IExamRecordWithLabelsFilter examRecordFilter) : base(examRecordFilter)
        {
            _examRecordFilter = examRecordFilter;
            _examRecordWithLabelsFilter = examRecordFilter;
            // Because the field is already 0, the change branch is skipped, but the setter still
            // passes the empty label list to the filter.
            SelectedPositiveItemIndex = 0;
            _examDataManager = AppManager.Instance.GetManager<IExamDataManager>();
            // When the base class raises this event, the label filter resets to "no label".
            OnSelectedPositiveItemIndexChage += FilterViewModel_OnSelectedPositiveItemIndexChage;

        }

        private void FilterViewModel_OnSelectedPositiveItemIndexChage(object sender, int e)
        {
            SelectedPositiveItemIndex = 0;
        }

        protected override void OnExecuteResetCommand(object o)
        {
            base.OnExecuteResetCommand(o);
            // The base reset changes the filter underneath, so the view is told to reread
            // AssignedToMe from it.
            OnPropertyChanged(() => AssignedToMe);
        }

        /// <summary>
        /// 查询
        /// </summary>
        public void OnExecuteSearch()
        {
            SearchHandler?.Invoke(this, EventArgs.Empty);
        }

       
        public bool CanLeave()
        {
            return true;
        }

        public void OnClosed()
        {
          
        }
    }
}
