/*
 * Backs the first contest front page. It holds the exam details and the examiner's name and
 * hospital as properties that notify bindings when they change, and it exposes two button commands
 * whose handlers raise StartExamExecute. The constructor flag picks the mode. In agent mode, the
 * name and hospital are filled from the current account during construction and sent to the
 * account manager at once, and starting needs no checks. Otherwise, starting needs a non-blank
 * name and hospital, sends them to the account manager only when they differ from the stored
 * account, and then raises the event.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using System.ComponentModel;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    public class FirstContestViewModel : ViewModel
    {
        /// <summary>
        /// Fixed at construction. True fills the examiner details from the account; false checks
        /// what the user typed before the exam starts.
        /// </summary>
        private readonly bool _isAgentExam;
        /// <summary>
        /// Resolved once from AppManager in the constructor; every later account or UI call in this
        /// class goes through these two references.
        /// </summary>
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;
        private int _totalCount;
        private string _detailText;
        private string _startTime;
        private string _endTime;
        private string _title;
        private string _examDescription;
        private double _totalScore;
        private string _name;
        private string _hospitalName;
        private bool _isShowUserInfo;


        /// <summary>
        /// 点击开始考试的回调方法
        /// </summary>
        public event EventHandler StartExamExecute;

        public bool IsShowUserInfo
        {
            get { return _isShowUserInfo; }
            set
            {
                // Every setter here uses the same guard: the change notification fires only when
                // the new value differs, so assigning the same value twice notifies bindings once.
                if (_isShowUserInfo != value)
                {
                    _isShowUserInfo = value;
                    OnPropertyChanged(() => IsShowUserInfo);
                }
            }
        }
        /// <summary>
        /// 考试总数
        /// </summary>
        public int TotalCount
        {
            get { return _totalCount; }
            set
            {
                if (_totalCount != value)
                {
                    _totalCount = value;
                    OnPropertyChanged(() => TotalCount);
                }
            }
        }

        /// <summary>
        /// 考试说明
        /// </summary>
        public string DetailText
        {
            get { return _detailText; }
            set
            {
                if (_detailText != value)
                {
                    _detailText = value;
                    OnPropertyChanged(() => DetailText);
                }
            }
        }

        /// <summary>
        /// 考试开始时间
        /// </summary>
        public string StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    OnPropertyChanged(() => StartTime);
                }
            }
        }

        /// <summary>
        /// 考试结束时间
        /// </summary>
        public string EndTime
        {
            get { return _endTime; }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    OnPropertyChanged(() => EndTime);
                }
            }
        }

        /// <summary>
        /// 考试题目
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(() => Title);
                }
            }
        }

        public string ExamDescription
        {
            get { return _examDescription; }
            set
            {
                if (_examDescription != value)
                {
                    _examDescription = value;
                    OnPropertyChanged(() => ExamDescription);
                }
            }
        }

        public double TotalScore
        {
            get { return _totalScore; }
            set
            {
                if (_totalScore != value)
                {
                    _totalScore = value;
                    OnPropertyChanged(() => TotalScore);
                }
            }
        }

        /// <summary>
        /// Examiner name. The user enters it in normal mode, it is filled from the account in agent
        /// mode, and OnStartExam requires it to be non-blank in normal mode.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }
        public string HospitalName
        {
            get { return _hospitalName; }
            set
            {
                if (_hospitalName != value)
                {
                    _hospitalName = value;
                    OnPropertyChanged(() => HospitalName);
                }
            }

        }

        /// <summary>
        /// 开始考试命令
        /// </summary>
        public ButtonCommand StartExamCommand { get; set; }

        /// <summary>
        /// 查看试题命令
        /// </summary>
        public ButtonCommand ReviewOfExaminationQuestionsCommand { get; set; }

        /// <summary>
        /// Both managers must already be registered with AppManager before this runs, because the
        /// agent branch reads the current account right away.
        /// </summary>
        public FirstContestViewModel(bool isEgentExam = false)
        {
            _isAgentExam = isEgentExam;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();

            StartExamCommand = new ButtonCommand(OnStartExam, "StartExam");

            ReviewOfExaminationQuestionsCommand = new ButtonCommand(OnReviewOfExaminationQuestions, TranslateHelper.Translate("ReviewOfExaminationQuestions"));

            // In agent mode the name comes from GetExaminerName and the hospital from the account,
            // or null when there is no current account. Both are passed to the account manager,
            // and the call's result is not awaited.
            if (_isAgentExam)
            {
                AccountDetail account = _accountManager.CurrentAccountDetail;
                Name = GetExaminerName(account);
                HospitalName = account?.Hospital;
                _accountManager.ChangeAccountNameorHospitalAsync(Name, HospitalName);
            }

        }

        /// <summary>
        /// Raises StartExamExecute, the same event OnStartExam raises, without any of its checks.
        /// </summary>
        private void OnReviewOfExaminationQuestions(object obj)
        {
            StartExamExecute?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the first non-empty value of FullName, DisplayName and NickName, and falls back
        /// to Name. For example, an empty FullName with DisplayName "d" and NickName "n" gives "d".
        /// </summary>
        private string GetExaminerName(AccountDetail accountDetail)
        {
            if (!string.IsNullOrEmpty(accountDetail?.FullName))
            {
                return accountDetail?.FullName;
            }

            if (!string.IsNullOrEmpty(accountDetail?.DisplayName))
            {
                return accountDetail?.DisplayName;
            }

            if (!string.IsNullOrEmpty(accountDetail?.NickName))
            {
                return accountDetail?.NickName;
            }

            return accountDetail.Name;
        }

        private void OnStartExam(object obj)
        {

            // Normal mode only. A blank name or hospital shows a hint keyed by its message name
            // and returns before the event is raised, so subscribers never see an invalid start.
            if (!_isAgentExam)
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    _uiManager.ShowHintMessage("NameCannotBeNull");
                    return;
                }
                if (string.IsNullOrWhiteSpace(HospitalName))
                {
                    _uiManager.ShowHintMessage("HospitalCannotBeNull");
                    return;
                }

                // Skips the account update when both fields already match the stored values.
                if (CheckUserInfo())
                {
                    _accountManager.ChangeAccountNameorHospitalAsync(Name, HospitalName);
                }
            }

            // Agent mode reaches this directly; normal mode reaches it only after both blank
            // checks pass.
            StartExamExecute?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// True when either field differs from the current account. Name is compared with NickName,
        /// not with the name GetExaminerName would choose, so with NickName "abc", Name "abc" and
        /// an unchanged hospital, no update is sent. With no current account, both fields are
        /// compared with null, so any non-null value counts as changed.
        /// </summary>
        private bool CheckUserInfo()
        {
            AccountDetail account = _accountManager.CurrentAccountDetail;
            return (Name != account?.NickName || HospitalName != account?.Hospital);
        }
    }
}
