/*
 * Exam-paper bank tab that mirrors the teaching manager's exam papers and opens pages to create,
 * edit or distribute a paper. The list is filled only through the manager's
 * ExamPaperCollectionChanged and ExamPaperUpdated events; Refresh and show-more just ask the
 * manager to fetch. Refresh fetches from offset 0 after clearing, and show-more fetches from the
 * current count. New papers are inserted by CreateTime, newest first. Clear and Refresh both raise
 * DataCleared so listeners can reset their own state.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ExaminationBankViewModel : TabItemViewModel
    {
        /// <summary>
        /// Raised with null event args whenever the paper list is emptied by Clear or Refresh.
        /// </summary>
        public event EventHandler DataCleared;

        public ObservableCollection<ExamPaperDataViewModel> ExamPapers { get; set; }

        public ButtonCommand CreateCommand { get; set; }

        public ButtonCommand DeleteCommand { get; set; }

        public ButtonCommand UpdateCommand { get; set; }

        public ButtonCommand DistributeCommand { get; set; }

        public ButtonCommand ShowMoreCommand { get; set; }

        private readonly ITeachingManager _teachingManager;

        private readonly IUIManager _uIManager;

        public ExaminationBankViewModel() : base(string.Empty)
        {
            ExamPapers = new ObservableCollection<ExamPaperDataViewModel>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _uIManager = AppManager.Instance.GetManager<IUIManager>();
            CreateCommand = new ButtonCommand(OnShowCreate);
            DeleteCommand = new ButtonCommand(OnDeleteExam);
            UpdateCommand = new ButtonCommand(OnUpdateExam);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            DistributeCommand = new ButtonCommand(OnDistribute);

            if (_teachingManager != null)
            {
                // Asks the manager to load its startup data, then subscribes to its exam-paper
                // events.
                _teachingManager.LoadDataBeforeShowMainPage();
                _teachingManager.ExamPaperCollectionChanged += OnExamPaperCollectionChanged;
                _teachingManager.ExamPaperUpdated += OnExamPaperUpdated;
            }
        }

        public async void Refresh()
        {
            try
            {
                IsBusy = true;
                ExamPapers.Clear();
                // Listeners hear about the clear before the new fetch starts.
                DataCleared?.Invoke(this, null);
                // The false flag and the null last argument are passed through unchanged; the
                // fetch starts at offset 0.
                await _teachingManager.GetExamPapers(false, 0, null);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Get ExamPapers failed, ex:{0}", e));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Replaces the row of an updated paper in place. A paper not shown yet gives index -1 and
        /// is appended at the end, not placed by CreateTime.
        /// </summary>
        private void OnExamPaperUpdated(object sender, ExamPaper record)
        {
            var old = ExamPapers.FirstOrDefault(a => a.Id == record.Id);
            var index = ExamPapers.IndexOf(old);
            if (index >= 0)
            {
                ExamPapers.Remove(old);
                ExamPapers.Insert(index, new ExamPaperDataViewModel(record));
            }
            else
            {
                ExamPapers.Add(new ExamPaperDataViewModel(record));
            }
        }

        /// <summary>
        /// Removes rows by id, then inserts each added paper just after the last row whose
        /// CreateTime is later than its own. This keeps a list sorted newest first. Example: rows
        /// with times 10, 8 and 5 and a new paper at 7: the last later row is 8 at index 1, so the
        /// paper goes in at index 2, giving 10, 8, 7, 5. A paper newer than all rows goes to index
        /// 0. A paper whose time equals a row's time goes in before that row.
        /// </summary>
        private void OnExamPaperCollectionChanged(object sender, CollectionChangedArgs<ExamPaper> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var exam in args.RemovedItems)
                {
                    ExamPapers.Remove(ExamPapers.FirstOrDefault(a => a.Id == exam.Id));
                }
            }

            if (args.AddedItems != null)
            {
                foreach (var exam in args.AddedItems)
                {
                    var index = 0;
                    var item = ExamPapers.LastOrDefault(x => x.CreateTime > exam.CreateTime);
                    if (item != null)
                    {
                        index = ExamPapers.IndexOf(item) + 1;
                    }
                    ExamPapers.Insert(index, new ExamPaperDataViewModel(exam));
                }
            }
        }

        private void OnDistribute(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var id = obj.ToString();
                // The false flag is passed to DistributeExamViewModel as given. Class data is
                // loaded before the page is shown.
                var vm = new DistributeExamViewModel(id, false);
                vm.InitClassData();
                _uIManager.ShowPageAsync<IDistributeExamViewModel>(vm);
            }
        }


        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                IsBusy = true;
                // The current row count is the offset, so the next page continues after what is
                // shown.
                await _teachingManager.GetExamPapers(false, ExamPapers.Count, null);
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("GetMoreExamPaperss failed, ex:{0}", e));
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
                // The paper is looked up in the manager's own ExamPapers collection, not in the
                // rows here. The edit page gets a fresh data view model built from that paper.
                var exam = _teachingManager.ExamPapers.FirstOrDefault(a => a.Id == id);
                var data = new ExamPaperDataViewModel(exam);
                var vm = new AddExamPaperViewModel(data);
                _uIManager.ShowPageAsync<IAddExamPaperViewModel>(vm);
            }
        }

        private async void OnDeleteExam(object obj)
        {
            // The confirmation is asked before the id argument is checked. The row is removed
            // later through the collection-changed event, not here.
            if (MessageBoxResult.Yes == _uIManager.ShowMessageBox("Warning",
                    string.Format(TranslateHelper.Translate("ConfirmDeleteMessage"), TranslateHelper.Translate("Examination")),
                            MessageBoxButtonEnum.YesNo))
            {
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    var id = obj.ToString();
                    var success = await _teachingManager.DeleteExamPaper(id);
                    if (success)
                    {
                        _uIManager.ShowHintMessage("DeleteSuccess");
                    }
                }
            }
        }

        private void OnShowCreate(object obj)
        {
            var vm = new AddExamPaperViewModel();
            // OnAddSubject(null) is called on the new page before it is shown.
            vm.OnAddSubject(null);
            _uIManager.ShowPageAsync<IAddExamPaperViewModel>(vm);
        }

        public void Clear()
        {
            ExamPapers.Clear();
            DataCleared?.Invoke(this, null);
        }
    }
}
