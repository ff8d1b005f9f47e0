/*
 * Keeps an observable list of exam paper rows in step with the teaching manager and turns button
 * commands into page openings and manager calls. The constructor gets the teaching and UI
 * managers, asks the teaching manager to load its data, and subscribes to its collection-changed
 * and updated events. Rows are added only by those two event handlers, so Refresh and show-more
 * just request exam papers and let the events fill the list. Commands other than create read the
 * exam paper id from their parameter's ToString.
 */
using System;
using System.Collections.Generic;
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
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Views;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ExercisesBankViewModel : TabItemViewModel
    {
        private readonly ITeachingManager _teachingManager;
        private readonly IUIManager _uIManager;
        /// <summary>
        /// Raised with null event args right after the list is emptied, by both Refresh and Clear.
        /// </summary>
        public event EventHandler DataCleared;

        public ObservableCollection<ExamPaperDataViewModel> ExamPapers { get; set; }
        public ButtonCommand CreateCommand { get; set; }
        public ButtonCommand DeleteCommand { get; set; }
        public ButtonCommand UpdateCommand { get; set; }
        public ButtonCommand DistributeCommand { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }

        public ExercisesBankViewModel()
            : base(string.Empty)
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
                _teachingManager.LoadDataBeforeShowMainPage();
                _teachingManager.ExamPaperCollectionChanged += OnExamPaperCollectionChanged;
                _teachingManager.ExamPaperUpdated += OnExamPaperUpdated;
            }
        }

        /// <summary>
        /// Being async void, callers cannot await it, so any failure is caught and logged here and
        /// IsBusy is always reset. The list is emptied before the request, and 0 is passed where
        /// show-more passes the current row count.
        /// </summary>
        public async void Refresh()
        {
            try
            {
                IsBusy = true;
                ExamPapers.Clear();
                DataCleared?.Invoke(this, null);
                await _teachingManager.GetExamPapers(true, 0);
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

        /// <summary>
        /// Replaces the row with the same Id at the same position using a fresh view model: with
        /// rows A, B, C, an update to B removes index 1 and inserts the new B at index 1. An
        /// unknown id makes IndexOf(null) return -1, so the record is appended at the end.
        /// </summary>
        private void OnExamPaperUpdated(object sender, ExamPaper record)
        {
            var exam = ExamPapers.FirstOrDefault(a => a.Id == record.Id);
            var index = ExamPapers.IndexOf(exam);
            if (index >= 0)
            {
                ExamPapers.Remove(exam);
                ExamPapers.Insert(index, new ExamPaperDataViewModel(record));
            }
            else
            {
                ExamPapers.Add(new ExamPaperDataViewModel(record));
            }
        }

        /// <summary>
        /// Removals run before additions; an id with no matching row passes null to Remove, which
        /// removes nothing.
        /// </summary>
        private void OnExamPaperCollectionChanged(object sender, CollectionChangedArgs<ExamPaper> args)
        {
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
                    int index = 0;

                    // Keeps rows newest first: each new item goes just after the last row created
                    // later than it, or at index 0 if there is none. With rows at times 30, 20, 10
                    // and a new item at 25, the last later row is 30 at index 0, so the item goes
                    // to index 1. A row with an equal time counts as not later, so the new item
                    // lands before it.
                    var lastOrDefault = ExamPapers.LastOrDefault(x => x.CreateTime > item.CreateTime);
                    if (lastOrDefault != null)
                    {
                        index = ExamPapers.IndexOf(lastOrDefault) + 1;
                    }

                    ExamPapers.Insert(index, new ExamPaperDataViewModel(item));
                }
            }
        }

        /// <summary>
        /// Class data is loaded on the view model before the distribute page is shown; an empty id
        /// does nothing.
        /// </summary>
        private void OnDistribute(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var examPaperId = obj.ToString();

                var vm = new DistributeExamViewModel(examPaperId, true);
                vm.InitClassData();
                _uIManager.ShowPageAsync<Interfaces.IDistributeExamViewModel>(vm);
            }
        }

        /// <summary>
        /// Passing the current row count makes the request continue after the rows already shown,
        /// unlike Refresh, which passes 0.
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                IsBusy = true;
                int pageIndex = ExamPapers.Count;
                await _teachingManager.GetExamPapers(true, ExamPapers.Count);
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
                // The record comes from the manager's own ExamPapers list, not from the row view
                // models.
                var record = _teachingManager.ExamPapers.FirstOrDefault(a => a.Id == id);
                var vm = new AddExercisesViewModel(record);
                _uIManager.ShowPageAsync<Interfaces.IAddExercisesViewModel>(vm);
            }
        }

        /// <summary>
        /// The confirmation is asked before the id is checked, and a success hint is shown only
        /// when the manager reports success.
        /// </summary>
        private async void OnDeleteExam(object obj)
        {
            if (MessageBoxResult.Yes == _uIManager.ShowMessageBox("Warning", string.Format(TranslateHelper.Translate("ConfirmDeleteMessage"), TranslateHelper.Translate("Exercises")), MessageBoxButtonEnum.YesNo))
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
            // A null record opens the add page for creating, where update passes an existing
            // record.
            var vm = new AddExercisesViewModel(null);
            _uIManager.ShowPageAsync<Interfaces.IAddExercisesViewModel>(vm);
        }

        public void Clear()
        {
            ExamPapers.Clear();
            DataCleared?.Invoke(this, null);
        }
    }
}
