/*
 * Keeps an observable list of exam papers in step with the teaching manager and turns UI commands
 * into manager calls or new pages. The constructor subscribes to the manager's collection-changed
 * and updated events. Those two handlers are the only code here that adds papers to ExamPapers.
 * Refresh and ShowMore only request data, passing the current count as the paging offset. Create,
 * update and distribute open other view models through the UI manager, and delete asks for
 * confirmation before calling the manager.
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
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ExercisesBankViewModel : TabItemViewModel
    {
        /// <summary>
        /// Raised with null args right after ExamPapers is emptied by Refresh or Clear.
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

        public ExercisesBankViewModel() : base(string.Empty)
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
                // Data is loaded and both handlers are hooked only when the manager was found; if
                // it is null, no events arrive and the list stays empty.
                _teachingManager.LoadDataBeforeShowMainPage();
                _teachingManager.ExamPaperCollectionChanged += OnExamPaperCollectionChanged;
               _teachingManager.ExamPaperUpdated += OnExamPaperUpdated;
            }   
        }

        /// <summary>
        /// async void, so callers cannot await it; failures are logged and IsBusy is reset in
        /// finally. The list is emptied first so that the page fetched from offset 0 rebuilds it
        /// through the event handlers.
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
        /// Replaces a paper in place when its Id is already listed, keeping its position; otherwise
        /// appends it at the end. IndexOf on a null match returns -1, which selects the append
        /// branch.
        /// </summary>
        private void OnExamPaperUpdated(object sender, Managers.Interfaces.Data.Teaching.ExamPaper record)
        {
            ExamPaperDataViewModel exam = ExamPapers.FirstOrDefault(a => a.Id == record.Id);
            int index = ExamPapers.IndexOf(exam);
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

        private void OnExamPaperCollectionChanged(object sender, CollectionChangedArgs<Managers.Interfaces.Data.Teaching.ExamPaper> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // When no Id matches, FirstOrDefault gives null and Remove(null) just returns
                    // false, so unknown ids are ignored.
                    ExamPapers.Remove(ExamPapers.FirstOrDefault(a => a.Id == item.Id));
                }
            }
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    // Keeps the list ordered newest first: the item goes right after the last
                    // paper created later than it. With times [10, 8, 5], an item of 7 finds 8 at
                    // index 1 and lands at 2; an item of 12 finds none and goes to 0; an item of 8
                    // goes to 1, before the existing 8. No duplicate check is made.
                    int newIndex = 0;
                    var lastExamPaper = ExamPapers.LastOrDefault(x => x.CreateTime > item.CreateTime);
                    if (lastExamPaper != null)
                    {
                        newIndex = ExamPapers.IndexOf(lastExamPaper) + 1;
                    }
                    ExamPapers.Insert(newIndex, new ExamPaperDataViewModel(item));
                }
            }
        }

        private void OnDistribute(object obj)
        {
            // The command parameter's string form is the exam id; null or empty does nothing.
            if (obj == null || string.IsNullOrEmpty(obj.ToString()))
                return;
            var distributeExamVM = new DistributeExamViewModel(obj.ToString(), true);
            // Class data is initialised before the page is shown.
            distributeExamVM.InitClassData();
            _uIManager.ShowPageAsync<IDistributeExamViewModel>(distributeExamVM, false);
        }

        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                IsBusy = true;
                // The number of papers already shown is the offset, so the next page continues
                // after them.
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
                var examId = obj.ToString();
                // Looks the raw record up in the manager's ExamPapers rather than this list; if no
                // id matches, null is passed to the page.
                AddExercisesViewModel exercisesViewModel = new AddExercisesViewModel(_teachingManager.ExamPapers.FirstOrDefault(a => a.Id == examId));
                _uIManager.ShowPageAsync<IAddExercisesViewModel>(exercisesViewModel, false);
            }
        }

        private async void OnDeleteExam(object obj)
        {
            // The confirmation is asked before the parameter is checked, so a null id still shows
            // the dialog.
            var dialogResult = _uIManager.ShowMessageBox("Warning",
                string.Format(TranslateHelper.Translate("ConfirmDeleteMessage"), TranslateHelper.Translate("Exercises")));

            if (MessageBoxResult.Yes != dialogResult)
            {
                return;
            }

            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var examId = obj.ToString();
                // Removal from ExamPapers is not done here; only the hint depends on the manager's
                // result.
                if(await _teachingManager.DeleteExamPaper(examId))
                {
                    _uIManager.ShowHintMessage("DeleteSuccess");
                }
            }
        }

        private void OnShowCreate(object obj)
        {
            AddExercisesViewModel addExercisesViewModel = new AddExercisesViewModel();
            _uIManager.ShowPageAsync<IAddExercisesViewModel>(addExercisesViewModel, false);
        }

        /// <summary>
        /// Empties the list and notifies listeners without fetching anything.
        /// </summary>
        public void Clear()
        {
            ExamPapers.Clear();
            DataCleared?.Invoke(this, null);
        }
    }
}
