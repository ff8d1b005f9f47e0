/*
 * Tab listing the teacher's exam papers, newest first, with commands to create, edit, delete, hand
 * out and load more. The list is not filled from return values: Refresh and ShowMore only ask the
 * teaching manager to load. The manager's ExamPaperCollectionChanged and ExamPaperUpdated events
 * add, remove or replace entries. Commands that act on a paper receive its id as parameter and
 * skip a null or empty one.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    using global::System;
    using global::System.Collections.ObjectModel;
    using global::System.Linq;
    using Common.ViewModels;
    using IUS.Common.Client.Enums;
    using IUS.Common.Log;
    using IUS.Common.Utilities;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data.Teaching;
    using Plugins.Teaching.Interfaces;
    using IUS.Common.Client.ViewModels;

    public class ExaminationBankViewModel : TabItemViewModel
    {
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uIManager;

        /// <summary>
        /// 所有考试试卷
        /// </summary>
        public ObservableCollection<ExamPaperDataViewModel> ExamPapers { get; set; }

        public ButtonCommand CreateCommand { get; set; }

        public ButtonCommand DeleteCommand { get; set; }

        public ButtonCommand UpdateCommand { get; set; }

        public ButtonCommand DistributeCommand { get; set; }

        public ButtonCommand ShowMoreCommand { get; set; }

        /// <summary>
        /// Raised whenever Clear or Refresh empties ExamPapers.
        /// </summary>
        public event EventHandler DataCleared;


        public ExaminationBankViewModel() : base(string.Empty)
        {
            ExamPapers = new ObservableCollection<ExamPaperDataViewModel>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            CreateCommand = new ButtonCommand(OnShowCreate, string.Empty);
            DeleteCommand = new ButtonCommand(OnDeleteExam, string.Empty);
            UpdateCommand = new ButtonCommand(OnUpdateExam, string.Empty);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore, string.Empty);
            DistributeCommand = new ButtonCommand(OnDistribute, String.Empty);
            // Without a teaching manager no events are subscribed, so the list is never filled
            // from it.
            if (_teachingManager != null)
            {
                _teachingManager.LoadDataBeforeShowMainPage();
                _teachingManager.ExamPaperCollectionChanged += OnExamPaperCollectionChanged;
                _teachingManager.ExamPaperUpdated += OnExamPaperUpdated;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public async void Refresh()
        {
            try
            {
                IsBusy = true;

                // Clearing first and then loading from offset 0 rebuilds the list through the
                // collection-changed handler.
                ExamPapers.Clear();
                DataCleared?.Invoke(this, null);
                await _teachingManager.GetExamPapers(false, 0);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get ExamPapers failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnExamPaperUpdated(object sender, ExamPaper record)
        {
            // An updated paper replaces its entry at the same position; an id not in the list is
            // appended at the end rather than placed by creation time.
            var item = ExamPapers.FirstOrDefault(a => a.Id == record.Id);
            var index = ExamPapers.IndexOf(item);
            if (index >= 0)
            {
                ExamPapers.Remove(item);
                ExamPapers.Insert(index, new ExamPaperDataViewModel(record));
            }
            else
            {
                ExamPapers.Add(new ExamPaperDataViewModel(record));
            }
        }

        private void OnExamPaperCollectionChanged(object sender, IUS.Common.Args.CollectionChangedArgs<ExamPaper> args)
        {
            // Removals run before additions, and an id not in the list removes nothing.
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    ExamPapers.Remove(ExamPapers.FirstOrDefault(a => a.Id == item.Id));
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    var index = 0;

                    // Each new paper goes right after the last entry created later than it, or at
                    // the top if none is, which keeps newest-first order. With entries at 10:00,
                    // 09:00 and 08:00, a paper from 08:30 goes to index 2, and one with an equal
                    // time goes before the existing entry.
                    var order = ExamPapers.LastOrDefault(x => x.CreateTime > item.CreateTime);
                    if (order != null)
                    {
                        index = ExamPapers.IndexOf(order) + 1;
                    }

                    ExamPapers.Insert(index, new ExamPaperDataViewModel(item));
                }
            }
        }

        private void OnDistribute(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                // Hands the paper out as an exam (isExercises false); class loading starts but is
                // not awaited before the dialog opens.
                var viewModel = new DistributeExamViewModel(obj.ToString(),false);
                viewModel.InitClassData();
                _uIManager.ShowPageAsync<IDistributeExamViewModel>(viewModel);
            }
        }

        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                IsBusy = true;

                // The current count is the offset, so the next page follows what is shown; it
                // arrives through the collection-changed handler.
                await _teachingManager.GetExamPapers(false, ExamPapers.Count);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreExamPaperss failed, ex:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnUpdateExam(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var id = obj.ToString();
                // Looks the paper up by id in the manager's records; if none matches, a view model
                // with default fields is passed to the editor.
                var viewModel = new AddExamPaperViewModel(new ExamPaperDataViewModel(_teachingManager.ExamPapers.FirstOrDefault(a => a.Id == id)));
                _uIManager.ShowPageAsync<IAddExamPaperViewModel>(viewModel);
            }
        }

        private async void OnDeleteExam(object obj)
        {
            // Confirmation is asked before the id is checked; this method does not touch
            // ExamPapers.
            var result = _uIManager.ShowMessageBox("Warning", string.Format(TranslateHelper.Translate("ConfirmDeleteMessage"), TranslateHelper.Translate("Examination")));
            if (result == MessageBoxResult.OK)
            {
                if (obj != null&&!string.IsNullOrEmpty(obj.ToString()))
                {
                    var id = obj.ToString();
                    var success = await _teachingManager.DeleteExamPaper(id);
                    if (success)
                    {
                        // A failed delete shows no hint.
                        _uIManager.ShowHintMessage("DeleteSuccess");
                    }
                }
            }
        }

        private void OnShowCreate(object obj)
        {
            // A null paper opens the editor for a new paper, and OnAddSubject(null) runs on it
            // before the page shows.
            var viewModel = new AddExamPaperViewModel(null);
            viewModel.OnAddSubject(null);
            _uIManager.ShowPageAsync<IAddExamPaperViewModel>(viewModel);
        }

        /// <summary>
        /// Empties the list the same way Refresh starts, without reloading.
        /// </summary>
        public void Clear()
        {
            ExamPapers.Clear();
            DataCleared?.Invoke(this, null);
        }
    }
}
