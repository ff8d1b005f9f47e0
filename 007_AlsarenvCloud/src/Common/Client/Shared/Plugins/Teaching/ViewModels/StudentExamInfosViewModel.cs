using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 考试详情
    /// </summary>
    public class StudentExamInfoItemViewModel : ViewModel
    {
        public string Id { get; set; }
        public string ClassName { get; set; }

        /// <summary>
        /// 考试名称
        /// </summary>
        public string ExamName { get; set; }
        public string StartTimeString { get; set; }
        public string EndTimeString { get; set; }

        /// <summary>
        /// 分数
        /// </summary>
        public string ScoreString { get; set; }

        /// <summary>
        /// 查看详情
        /// </summary>
        public ButtonCommand ViewDetailCommand { get; set; }

        /// <summary>
        /// 答卷状态
        /// </summary>
        public bool IsSubmitted { get; set; }

        /// <summary>
        /// 成绩状态
        /// </summary>
        public bool IsDistributed { get; set; }

        /// <summary>
        /// 分数项
        /// </summary>
        public ObservableCollection<ScoreDetailViewModel> ScoreDetails { get; set; }

        /// <summary>
        /// Builds the display strings for one answer sheet. The times are fixed to the "yyyy-MM-dd
        /// HH:mm:ss" format.
        /// </summary>
        public StudentExamInfoItemViewModel(AnswerSheet examInfo)
        {
            Id = examInfo.Id;
            ClassName = examInfo.ClassName;
            ExamName = $"【{(examInfo.IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination"))}】{examInfo.ExamName}";
            StartTimeString = examInfo.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
            EndTimeString = examInfo.EndTime.ToString("yyyy-MM-dd HH:mm:ss");
            IsDistributed = examInfo.IsDistributed;

            if (examInfo.IsDistributed)
            {
                // For an exercise only a pass or fail label is shown, with a score above 60
                // counting as qualified, so exactly 60 is unqualified. For an exam the raw score
                // is shown.
                ScoreString = examInfo.IsExercises ? (examInfo.Score > 60 ? TranslateHelper.Translate("Qualified") : TranslateHelper.Translate("UnQualified")) : examInfo.Score.ToString();
            }
            else
            {
                // If the sheet was neither distributed nor submitted, ScoreString stays null.
                if (examInfo.IsSubmitted)
                {
                    ScoreString = TranslateHelper.Translate("UnopenedAchievement");
                }
            }
            ViewDetailCommand = new ButtonCommand(OnViewDetail);
            IsSubmitted = examInfo.IsSubmitted;
            IsDistributed = examInfo.IsDistributed;
        }
        private async void OnViewDetail(object obj)
        {
            ITeachingManager teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            // Reloads the sheet by id before opening it. If the lookup returns null, nothing is
            // shown.
            var answerSheet = await teachingManager.GetAnswerSheetById(Id);
            if (answerSheet != null)
            {
                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                // Mutually evaluated sheets open a separate result page. Other sheets open the
                // editor with false passed as the last argument.
                if (!answerSheet.IsMutualEvaluation)
                {
                    TeachingEditViewModel viewModel = new TeachingEditViewModel(answerSheet.ImageToken, answerSheet, false);
                    uiManager.ShowPageAsync<ITeachingEditViewModel>(viewModel);
                }
                else
                {
                    MutualEvaluationResultViewModel viewModel = new MutualEvaluationResultViewModel(answerSheet.ImageToken, answerSheet);
                    uiManager.ShowPageAsync<IMutualEvaluationResultViewModel>(viewModel);
                }

            }

        }
    }

#if false // second copy: part 013's ScoreDetailViewModel is built
    /// <summary>
    /// 分数项
    /// </summary>
    public class ScoreDetailViewModel : ViewModel
    {
        public ScoreDetailViewModel()
        {
        }
    }
#endif

    /// <summary>
    /// Student tab with two lists: upcoming exams (the calendar) when IsSubmitted is false, and
    /// submitted answer sheets when it is true.
    /// </summary>
    public class StudentExamInfosViewModel : AbstractTeachingTabItemViewModel
    {
        private ClassOptionViewModel _selectedClass;
        private bool _isSubmitted;

        public ButtonCommand ShowMoreCommand { get; set; }
        public ButtonCommand RefreshCommand { get; set; }
        public ButtonCommand ApplyJoinClassCommand { get; set; }

        public ObservableCollection<ClassOptionViewModel> Classes { get; set; }
        public ObservableCollection<StudentExamInfoItemViewModel> ExamInfos { get; set; }

        public ObservableCollection<StudentExamCalendarItemViewModel> ExamCalendars { get; set; }


        /// <summary>
        /// Every assignment reloads the list, even when the same class is assigned again.
        /// </summary>
        public ClassOptionViewModel SelectedClass
        {
            get => _selectedClass;
            set
            {
                _selectedClass = value;
                GetExamInfos();
                OnPropertyChanged(() => SelectedClass);
            }
        }

        public bool IsSubmitted
        {
            get => _isSubmitted;
            set
            {
                _isSubmitted = value;
                GetExamInfos();
                OnPropertyChanged(() => IsSubmitted);
            }
        }

        public StudentExamInfosViewModel(string actionDescription)
            : base(actionDescription)
        {
            Classes = new ObservableCollection<ClassOptionViewModel>();
            ExamInfos = new ObservableCollection<StudentExamInfoItemViewModel>();
            ExamCalendars = new ObservableCollection<StudentExamCalendarItemViewModel>();
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            RefreshCommand = new ButtonCommand(OnRefresh);
            ApplyJoinClassCommand = new ButtonCommand(OnApplyJoinClass);
        }


        /// <summary>
        /// Remembers the selected class id before clearing, so a refresh keeps the same class when
        /// it still exists. Otherwise the class with the latest CreateTime is chosen.
        /// </summary>
        public override async void InitData()
        {
            IsBusy = true;

            var classes = await TeachingManager.GetUserClasses();

            string selectedClassId = SelectedClass?.Id;
            this.Classes.Clear();
            ExamCalendars.Clear();
            ExamInfos.Clear();
            foreach (var item in classes)
            {
                // Skips duplicate class ids from the server, so only the first entry for each id
                // is kept.
                if (Classes.FirstOrDefault(x => x.Id == item.Id)==null)
                {
                    this.Classes.Add(new ClassOptionViewModel(item));
                }
            }
            if (Classes.Count > 0)
            {
                var selectedClass = Classes.FirstOrDefault(x => x.Id == selectedClassId);
                if (selectedClass == null)
                    selectedClass = Classes.OrderByDescending(x => x.CreateTime).FirstOrDefault();
                // Assigning here starts the exam reload through the setter. With no classes, the
                // lists stay empty.
                SelectedClass = selectedClass;

            }

            IsBusy = false;
        }

        private void OnRefresh(object obj)
        {
            InitData();
        }

        private void OnApplyJoinClass(object obj)
        {
            ApplyJoinClassViewModel viewModel = new ApplyJoinClassViewModel();
            UIManager.ShowPageAsync<IApplyJoinClassViewModel>(viewModel);
        }

        /// <summary>
        /// Reloads the current tab from offset 0. IsBusy is set back to false as soon as the
        /// awaited call returns, so two overlapping reloads can each switch it off.
        /// </summary>
        private async void GetExamInfos()
        {
            IsBusy = true;
            if (SelectedClass != null)
            {
                if (!IsSubmitted)
                {
                    ExamCalendars.Clear();
                    // Offset 0 asks for the first page. The list was cleared on the line before,
                    // so the request starts from the top.
                    var examCalendars = await TeachingManager.FindStudentExamCalendar(new List<string> { SelectedClass.Id }, 0, null);
                    foreach (var item in examCalendars)
                    {
                        if (ExamCalendars.FirstOrDefault(x => x.DistributionId == item.Id) == null)
                        {
                            var viewModel = new StudentExamCalendarItemViewModel(item);
                            viewModel.SubmitedEvent += OnExamCalendarSubmited;
                            ExamCalendars.Add(viewModel);
                        }
                    }

                }
                else
                {
                    ExamInfos.Clear();

                    // ExamInfos was just cleared, so Count is 0 here and this call also fetches
                    // the first page.
                    var examInfos = await TeachingManager.FindStudentExamInfo(new List<string> { SelectedClass.Id }, ExamInfos.Count, null);
                    foreach (var item in examInfos)
                    {
                        if (ExamInfos.FirstOrDefault(x => x.Id == item.Id) == null)
                        {
                            ExamInfos.Add(new StudentExamInfoItemViewModel(item));
                        }
                    }
                }
            }
            IsBusy = false;

        }

        /// <summary>
        /// Appends the next page, using the current item count as the offset, e.g. 20 rows loaded
        /// means the request starts at 20. Ids already shown are skipped.
        /// </summary>
        private async void OnExecuteShowMore(object obj)
        {
            IsBusy = true;
            if (SelectedClass != null)
            {
                if (!IsSubmitted)
                {
                    var examCalendars = await TeachingManager.FindStudentExamCalendar(new List<string> { SelectedClass.Id }, ExamCalendars.Count, null);
                    foreach (var item in examCalendars)
                    {
                        if (ExamCalendars.FirstOrDefault(x => x.DistributionId == item.Id) == null)
                        {
                            var viewModel = new StudentExamCalendarItemViewModel(item);
                            viewModel.SubmitedEvent += OnExamCalendarSubmited;

                            ExamCalendars.Add(viewModel);
                        }
                    }
                }
                else
                {
                    var examInfos = await TeachingManager.FindStudentExamInfo(new List<string> { SelectedClass.Id }, ExamInfos.Count, null);
                    foreach (var item in examInfos)
                    {
                        if (ExamInfos.FirstOrDefault(x => x.Id == item.Id) == null)
                        {
                            ExamInfos.Add(new StudentExamInfoItemViewModel(item));
                        }
                    }
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Removes a submitted calendar entry and unsubscribes before disposing it, so the disposed
        /// item no longer references this view model.
        /// </summary>
        public void OnExamCalendarSubmited(object sender, string distributionId)
        {
            var examCalendar = ExamCalendars.FirstOrDefault(x => x.DistributionId == distributionId);
            if (examCalendar != null)
            {
                examCalendar.SubmitedEvent -= OnExamCalendarSubmited;
                ExamCalendars.Remove(examCalendar);
                examCalendar.Dispose();
            }
        }

        public override void Clear()
        {
            ExamCalendars.Clear();
            ExamInfos.Clear();
            base.Clear();
        }

    }

}
