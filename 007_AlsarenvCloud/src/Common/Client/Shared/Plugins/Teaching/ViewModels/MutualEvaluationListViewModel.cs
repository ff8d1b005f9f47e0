/*
 * Mutual-evaluation tab that lists answer-sheet thumbnails, either those still to evaluate or
 * those already submitted, as chosen by IsSubmitted. InitData clears the list and asks the manager
 * for the first page of 20. Show-more asks for the next page, offset by the current count. Results
 * arrive through StudentMutualEvaluationDatasChanged. Double-clicking a thumbnail opens either the
 * evaluation page or the review page, depending on the same IsSubmitted flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class MutualEvaluationListViewModel : AbstractTeachingTabItemViewModel
    {
        public event EventHandler DataCleared;

        public ObservableCollection<ImageThumbnailViewModel> Assignments { get; }

        public event EventHandler FinishAllAssignment;

        private const int _pageSize = 20;

        public ButtonCommand RefreshCommand { get; set; }

        public ButtonCommand ShowMoreCommand { get; set; }

        private bool _isSubmitted;


        /// <summary>
        /// Starts as true, so the list is not shown as empty before the first load finishes.
        /// </summary>
        private bool _containDatas;

        public bool ContainDatas
        {
            get { return _containDatas; }
            set
            {
                if (_containDatas != value)
                {
                    _containDatas = value;
                    OnPropertyChanged(() => ContainDatas);
                }
            }
        }

        /// <summary>
        /// Every set reloads the list through InitData, even when the value does not change,
        /// because the fetch depends on this flag.
        /// </summary>
        public bool IsSubmitted
        {
            get { return _isSubmitted; }
            set
            {
                _isSubmitted = value;
                InitData();
                OnPropertyChanged(() => IsSubmitted);
            }
        }

        public MutualEvaluationListViewModel(string actionDescription) : base(actionDescription)
        {
            _containDatas = true;
            Assignments = new ObservableCollection<ImageThumbnailViewModel>();
            RefreshCommand = new ButtonCommand(OnRefresh);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            if (TeachingManager != null)
            {
                TeachingManager.StudentMutualEvaluationDatasChanged += OnMutualEvaluationDatasChanged;
            }
        }

        public override async void InitData()
        {
            IsBusy = true;
            Assignments.Clear();
            DataCleared?.Invoke(this, null);
            // ContainDatas takes the boolean returned by the fetch. The rows themselves come
            // through the change event.
            ContainDatas = await TeachingManager.GetMutualEvaluationAssignments(_isSubmitted, 0,_pageSize, null);
            
            base.InitData();
            IsBusy = false;
        }

        /// <summary>
        /// Removals match a thumbnail's image id against the assignment's TeachingTerminalDataInfo
        /// id. Additions skip any answer sheet already shown. Before wrapping a new item, its image
        /// data is rewritten: the id becomes the AnswerSheetId and Application becomes the exam
        /// name. Because of that rewrite, a thumbnail's image id equals its answer-sheet id, which
        /// the removal here and the double-click lookup both depend on.
        /// </summary>
        private void OnMutualEvaluationDatasChanged(object sender, CollectionChangedArgs<EvaluationAssignment> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    Assignments.Remove(Assignments.FirstOrDefault(a => a.ImageData.Id == item.TeachingTerminalDataInfo.Id));
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    var old = Assignments.FirstOrDefault(x=>x.Id == item.AnswerSheetId);
                    if (old == null)
                    {
                        item.TeachingTerminalDataInfo.Id = item.AnswerSheetId;
                        item.TeachingTerminalDataInfo.Application = item.ExamName;
                        Assignments.Add(new ImageThumbnailViewModel(item.TeachingTerminalDataInfo, null, OnImageDoubleClick));
                    }
                }
            }

            ContainDatas = Assignments.Count > 0;
        }

        public void OnRefresh(object o)
        {
            InitData();
        }

        private async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            // The offset is the current count and the page size is 20. For example, with 40
            // thumbnails shown, the request starts at 40.
            await TeachingManager.GetMutualEvaluationAssignments(_isSubmitted, Assignments.Count, _pageSize, null);
            IsBusy = false;
        }

        private void OnImageDoubleClick(object obj)
        {
            if (obj is TeachingTerminalImageData imageData)
            {
                // Finds the assignment whose AnswerSheetId equals the clicked image's id, using
                // the id rewrite done when the thumbnail was added.
                var data = TeachingManager.StudentMutualEvaluationDatas.FirstOrDefault(a => a.AnswerSheetId == imageData.Id);
                if (_isSubmitted)
                {
                    var vm = new MutualEvaluationReviewViewModel(data);
                    UIManager.ShowPageAsync<IMutualEvaluationReviewViewModel>(vm);
                }
                else
                {
                    var vm = new MutualEvaluationViewModel(data);
                    UIManager.ShowPageAsync<IMutualEvaluationViewModel>(vm);
                }
            }
        }

        /// <summary>
        /// Empties the thumbnails and raises DataCleared before the base class clears its own
        /// state.
        /// </summary>
        public override void Clear()
        {
            Assignments.Clear();
            DataCleared?.Invoke(this, null);
            base.Clear();
        }
    }
}
