/*
 * Modal page that hands an exam or exercise paper out to a class within a time window. The
 * constructor picks default times one and two hours ahead, builds the hour and five-minute choices
 * and resolves the managers from AppManager. InitClassData must be called to fill the class
 * picker. Submit checks the class, the order of the window, that it is not in the past, and the
 * mutual-evaluation class size. It then calls HandOutExam with UTC times; only a success reaches
 * the base submit, so the page stays open after any error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class DistributeExamViewModel : ModalPageViewModel, IDistributeExamViewModel
    {
        private readonly ITeachingManager _teachingManager;

        private readonly ILocalDataManager _localDataManager;

        private readonly IUIManager _uiManager;

        public string Id { get; }

        public List<string> AnswerSheetIds { get; set; }

        private ClassOptionViewModel _selectedClass;
        public ClassOptionViewModel SelectedClass
        {
            get => _selectedClass;
            set
            {
                if (_selectedClass != value)
                {
                    _selectedClass = value;
                    OnPropertyChanged(() => SelectedClass);
                }
            }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    OnPropertyChanged(() => StartDate);
                }
            }
        }

        private DateTime _endDate;
        public DateTime EndDate
        {
            get => _endDate;
            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    OnPropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Set to the construction time.
        /// </summary>
        public DateTime SelectStartDate { get; set; }

        private int _selectedHourStart;
        public int SelectedHourStart
        {
            get => _selectedHourStart;
            set
            {
                if (value != _selectedHourStart)
                {
                    _selectedHourStart = value;
                    OnPropertyChanged(() => SelectedHourStart);
                }
            }
        }

        private int _selectedMinuteStart;
        public int SelectedMinuteStart
        {
            get => _selectedMinuteStart;
            set
            {
                if (_selectedMinuteStart != value)
                {
                    _selectedMinuteStart = value;
                    OnPropertyChanged(() => SelectedMinuteStart);
                }
            }
        }

        private int _selectedHourEnd;
        public int SelectedHourEnd
        {
            get => _selectedHourEnd;
            set
            {
                if (value != _selectedHourEnd)
                {
                    _selectedHourEnd = value;
                    OnPropertyChanged(() => SelectedHourEnd);
                }
            }
        }

        private int _selectedMinuteEnd;
        public int SelectedMinuteEnd
        {
            get => _selectedMinuteEnd;
            set
            {
                if (_selectedMinuteEnd != value)
                {
                    _selectedMinuteEnd = value;
                    OnPropertyChanged(() => SelectedMinuteEnd);
                }
            }
        }

        private bool _isExercises;
        public bool IsExercises
        {
            get => _isExercises;
            set
            {
                if (_isExercises != value)
                {
                    _isExercises = value;
                    OnPropertyChanged(() => IsExercises);
                }
            }
        }

        private bool _isMutualEvaluation;
        public bool IsMutualEvaluation
        {
            get => _isMutualEvaluation;
            set
            {
                if (_isMutualEvaluation != value)
                {
                    _isMutualEvaluation = value;
                    OnPropertyChanged(() => IsMutualEvaluation);
                }
            }
        }

        /// <summary>
        /// Hours 0 through 23 for the pickers.
        /// </summary>
        public List<int> AvailableHours { get; }
        /// <summary>
        /// Minutes in five-minute steps: 0, 5, …, 55, twelve values.
        /// </summary>
        public List<int> AvailableMinutes { get; }

        public ObservableCollection<ClassOptionViewModel> Classes { get; set; }

        #region Constructor

        public DistributeExamViewModel(string id, bool isExercises)
        {
            Id = id;
            IsExercises = isExercises;
            // Exercises and exams use different translated page titles.
            Description = isExercises ? TranslateHelper.Translate("DistributeExercises") : TranslateHelper.Translate("DistributeExamTtile");
            // Constructed at 14:20, the start is 15:20 and the end 16:20; the hour pickers get 15
            // and 16 while the minutes stay 0, so the default window is 15:00 to 16:00. At 23:30
            // both dates roll into the next day.
            _startDate = DateTime.Now.AddHours(1);
            _endDate = DateTime.Now.AddHours(2);
            SelectStartDate = DateTime.Now;
            Classes = new ObservableCollection<ClassOptionViewModel>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            AvailableHours = new List<int>();
            for (var i = 0; i < 24; i++)
            {
                AvailableHours.Add(i);
            }

            AvailableMinutes = new List<int>();
            for (var i = 0; i < 60; i += 5)
            {
                AvailableMinutes.Add(i);
            }

            // Only the hours are copied from the defaults; both minute selections keep their
            // initial 0.
            SelectedHourStart = _startDate.Hour;
            SelectedHourEnd = _endDate.Hour;
        }

        /// <summary>
        /// Async void; appends to Classes without clearing it, and logs any failure.
        /// </summary>
        public async void InitClassData()
        {
            try
            {
                List<ClassInfo> classes = await _teachingManager.GetUserClasses();
                foreach (var c in classes)
                {
                    Classes.Add(new ClassOptionViewModel(c));
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetClasses failed, ex:{e}");
            }
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {

            if (SelectedClass == null || string.IsNullOrEmpty(SelectedClass.Id))
            {
                _uiManager.ShowHintMessage("SelectClassHit");
                return;
            }

            // Joins the picked date with the selected hour and minute, seconds zero: StartDate 5
            // March with hour 9 and minute 15 gives 5 March 09:15:00.
            var startTime = new DateTime(StartDate.Year, StartDate.Month, StartDate.Day, SelectedHourStart, SelectedMinuteStart, 0);
            var endTime = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day, SelectedHourEnd, SelectedMinuteEnd, 0);
            var title = IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination");
            // Equal times are rejected too, with a message that includes the exam or exercise
            // title.
            if (startTime >= endTime)
            {
                _uiManager.ShowHintMessage(String.Format(TranslateHelper.Translate("ExamDateTimeHit"), title));
                return;
            }

            // Checked against local time, before the conversion to UTC.
            if (startTime < DateTime.Now || endTime < DateTime.Now)
            {
                _uiManager.ShowHintMessage("ExamDateTimeEarlyHit");
                return;
            }

            // Mutual evaluation needs at least 4 students, and the check applies to exams only;
            // exercises skip it.
            if (!IsExercises && IsMutualEvaluation && SelectedClass.StudentCount < 4)
            {
                _uiManager.ShowHintMessage("MutualEvaluationUnderstaffed");
                return;
            }


            // An empty or null error string means success; times are sent in UTC.
            var error = await _teachingManager.HandOutExam(Id, SelectedClass.Id, string.Empty, startTime.ToUniversalTime(), endTime.ToUniversalTime(), IsExercises, IsMutualEvaluation);

            if (string.IsNullOrEmpty(error))
            {
                _uiManager.ShowHintMessage($"DistributeSuccess");
            }
            else
            {
                // This error code gets the translated message formatted with the title; any other
                // error is shown as returned.
                if (error == $"DistributionRecordExist")
                {
                    _uiManager.ShowHintMessage(String.Format(TranslateHelper.Translate("DistributionRecordExist"), title));
                }
                else
                {
                    _uiManager.ShowHintMessage(error);
                }

                return;
            }

            // Reached only on success, so the base submit runs only after a successful hand-out.
            base.OnExecuteSubmitCommand(o);
        }


        #endregion

    }
}
