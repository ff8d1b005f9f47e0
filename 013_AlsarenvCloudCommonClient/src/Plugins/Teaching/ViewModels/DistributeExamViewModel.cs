/*
 * Backs the modal dialog in which a teacher hands out the paper named by Id, as an exam or an
 * exercise, to one class for a time window. The constructor sets default dates and the hour and
 * minute choices. InitClassData fills Classes from the teaching manager in the background, and the
 * user's choices come back through the bound properties. On submit, the chosen days and the hour
 * and minute fields are combined into local start and end times. These are checked in a fixed
 * order, converted to UTC and sent with HandOutExam, and only an empty reply lets the base submit
 * handling run.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Linq.Expressions;
    using IUS.Common.Client.Enums;
    using IUS.Common.Client.Interfaces;
    using IUS.Common.Client.ViewModels;
    using IUS.Common.Log;
    using IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
    using Managers;
    using Managers.Interfaces;
    using Managers.Interfaces.Data.Teaching;

    /// <summary>
    /// 模态弹窗页面View Model
    /// </summary>
    public class DistributeExamViewModel : ModalPageViewModel, IDistributeExamViewModel
    {
        /// <summary>
        /// Services are looked up once in the constructor from AppManager and reused by
        /// InitClassData and the submit handler.
        /// </summary>
        private readonly ITeachingManager _teachingManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Only the calendar day of _startDate and _endDate matters on submit; the time of day
        /// comes from the hour and minute fields.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        private ClassOptionViewModel _selectedClass;
        /// <summary>
        /// Hour fields take the 0-23 values of AvailableHours and minute fields the multiples of 5
        /// in AvailableMinutes; this class never sets the minute fields, so they start at 0.
        /// </summary>
        private int _selectedHourStart;
        private int _selectedMinuteStart;
        private int _selectedHourEnd;
        private int _selectedMinuteEnd;
        /// <summary>
        /// _isMutualEvaluation is checked only for exams, but it is sent to HandOutExam for
        /// exercises too.
        /// </summary>
        private bool _isExercises = false;
        private bool _isMutualEvaluation = false;

        /// <summary>
        /// Id of the paper to hand out, passed first to HandOutExam.
        /// </summary>
        public string Id { get; }
        public List<string> AnswerSheetIds { get; set; }
        /// <summary>
        /// 选中的班级
        /// </summary>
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

        /// <summary>
        /// 开始日期
        /// </summary>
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

        /// <summary>
        /// 结束日期
        /// </summary>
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

        public DateTime SelectStartDate { get; set; }

        public int SelectedHourStart
        {
            get { return _selectedHourStart; }
            set
            {
                if (value != _selectedHourStart)
                {
                    _selectedHourStart = value;
                    OnPropertyChanged(() => SelectedHourStart);
                }
            }
        }
        public int SelectedMinuteStart
        {
            get { return _selectedMinuteStart; }
            set
            {
                if (_selectedMinuteStart != value)
                {
                    _selectedMinuteStart = value;
                    OnPropertyChanged(() => SelectedMinuteStart);
                }
            }
        }
        public int SelectedHourEnd
        {
            get { return _selectedHourEnd; }
            set
            {
                if (value != _selectedHourEnd)
                {
                    _selectedHourEnd = value;
                    OnPropertyChanged(() => SelectedHourEnd);
                }
            }
        }

        public int SelectedMinuteEnd
        {
            get { return _selectedMinuteEnd; }
            set
            {
                if (_selectedMinuteEnd != value)
                {
                    _selectedMinuteEnd = value;
                    OnPropertyChanged(() => SelectedMinuteEnd);
                }
            }
        }
        public bool IsExercises
        {
            get
            {
                return _isExercises;
            }
            set
            {
                if (_isExercises != value)
                {
                    _isExercises = value;
                    OnPropertyChanged(() => IsExercises);
                }
            }
        }

        public bool IsMutualEvaluation
        {
            get { return _isMutualEvaluation; }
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
        /// 可选小时
        /// </summary>
        public List<int> AvailableHours { get; }

        /// <summary>
        /// 可选分钟
        /// </summary>
        public List<int> AvailableMinutes { get; }
   

        /// <summary>
        /// 所有班级
        /// </summary>
        public ObservableCollection<ClassOptionViewModel> Classes { get; set; }

        /// <summary>
        /// isExercises chooses the dialog title here and, through IsExercises, the wording and the
        /// mutual-evaluation rule on submit.
        /// </summary>
        public DistributeExamViewModel(string id,bool isExercises)
        {
            Id = id;
            IsExercises = isExercises;
            //View 加载文案
            Description = isExercises
                ? TranslateHelper.Translate("DistributeExercises")
                : TranslateHelper.Translate("DistributeExamTtile");
            // Defaults are one and two hours from now, and only their day and hour are used: at
            // 14:37 the window starts as 15:00-16:00 because the minute fields stay 0. At 22:50
            // the start is 23:00 today and the end rolls over to 00:00 the next day. The fields
            // are set directly, so no change notification fires here.
            _startDate = DateTime.Now.AddHours(1);
            _endDate = DateTime.Now.AddHours(2);
            SelectStartDate = DateTime.Now;
            Classes = new ObservableCollection<ClassOptionViewModel>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            AvailableHours = new List<int>();
            // Every hour from 0 to 23.
            for (var i = 0; i < 24; i++)
            {
                AvailableHours.Add(i);
            }

            AvailableMinutes = new List<int>();
            // Twelve minute choices: 0, 5, ..., 55.
            for (var i = 0; i < 60; i += 5)
            {
                AvailableMinutes.Add(i);
            }

            // Only the hours are copied from the defaults; the minutes keep their 0.
            SelectedHourStart = _startDate.Hour;
            SelectedHourEnd = _endDate.Hour;
        }


        /// <summary>
        /// async void, so callers such as the exam bank do not wait and the dialog can show before
        /// Classes is filled. Classes are appended to whatever Classes already holds, and a failure
        /// is logged and keeps whatever was added so far.
        /// </summary>
        public async void InitClassData()
        {
            try
            {
                var classList = await _teachingManager.GetUserClasses();
                foreach (var classInfo in classList)
                {
                    Classes.Add(new ClassOptionViewModel(classInfo));
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetClasses failed, ex:{ex}");
            }
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // A class whose Id is null or empty counts as no selection.
            if (SelectedClass == null||string.IsNullOrEmpty(SelectedClass.Id))
            {
                _uiManager.ShowHintMessage("SelectClassHit");
                return;
            }
            // Each time combines the picked day with the picked hour and minute, seconds 0, in
            // local time; e.g. hour 9 and minute 30 give 09:30 on the chosen day.
            var startTime = new DateTime(
                StartDate.Year,
                StartDate.Month,
                StartDate.Day,
                SelectedHourStart,
                SelectedMinuteStart,
                0);

            var endTime = new DateTime(EndDate.Year, EndDate.Month, EndDate.Day,
                SelectedHourEnd, SelectedMinuteEnd, 0);
            // title is the translated word for exercise or exam, inserted into the formatted hints
            // below.
            var title = IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination");
            // Equal times are rejected too, so with 5-minute steps a window lasts at least five
            // minutes.
            if (startTime >= endTime)
            {
                _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("ExamDateTimeHit"),title));
                return;
            }

            // Both times are compared with the clock at submit, so a form left open past its start
            // time fails here.
            if (startTime < DateTime.Now || endTime < DateTime.Now)
            {
                _uiManager.ShowHintMessage("ExamDateTimeEarlyHit");
                return;
            }

            // Mutual evaluation on an exam needs at least 4 students: a class of 3 is refused,
            // while the same settings pass for an exercise.
            if (!IsExercises && IsMutualEvaluation && SelectedClass.StudentCount < 4)
            {
                _uiManager.ShowHintMessage("MutualEvaluationUnderstaffed");
                return;
            }

            // Times are sent as UTC and the third argument is always an empty string; a null or
            // empty reply means success.
            var msg = await _teachingManager.HandOutExam(Id, SelectedClass.Id, string.Empty, startTime.ToUniversalTime(), endTime.ToUniversalTime(), IsExercises, IsMutualEvaluation);
            if (string.IsNullOrEmpty(msg))
            {
                _uiManager.ShowHintMessage("DistributeSuccess");
            }
            else
            {
                // Only this reply gets the title formatted in; any other reply is shown as given.
                if (msg == "DistributionRecordExist")
                {
                    _uiManager.ShowHintMessage(string.Format(TranslateHelper.Translate("DistributionRecordExist"),title));
                }
                else
                {
                    _uiManager.ShowHintMessage(msg);
                } 
                return;
            }
            // Reached only on success; every failed check or error reply returns before it, so the
            // base submit handling is skipped.
            base.OnExecuteSubmitCommand(o);
        }
    }
}
