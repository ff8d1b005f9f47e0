/*
 * Runs an exam page shown as a modal: it loads the score record for one paper id and chooses among
 * three views. One panel (FirstContest) shows the user's name, hospital, the exam's title and
 * dates, another (ContinueContest) shows scores, rankings and results, and the third is the list
 * of questions. The constructor starts one of two async void loaders, InitData or InitData2, and
 * returns before either finishes. Each loader fetches score info, sets examState and may call
 * InitExamInfo or LoadReviewExamScoreInfo to fill Subjects. CheckButton reads examState, Subjects
 * and CurrentSubject to show or hide Previous, Next and Submit. After a successful submit the same
 * loader runs again and EndAnswerAction is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// 专家答问页面视图模型
    /// </summary>
    public class AnswerContestPageViewModel : ModalPageViewModel, IAnswerContestPageViewModel
    {
        /// <summary>
        /// 前端页面管理器
        /// </summary>
        private readonly IFrontPageManager _frontPageManager;

        /// <summary>
        /// 平台管理器
        /// </summary>
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// 账户管理器
        /// </summary>
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// 界面交互管理器
        /// </summary>
        private readonly IUIManager _uiManager;

        /// <summary>
        /// 考试ID
        /// </summary>
        private string _examPaperId;

        /// <summary>
        /// 当前科目
        /// </summary>
        private SubjectViewModel _currentSubject;

        /// <summary>
        /// 是否显示考试
        /// </summary>
        private bool _isShowAnswerExam;

        /// <summary>
        /// 首次考试
        /// </summary>
        private FirstContestViewModel _firstContest;

        /// <summary>
        /// 继续考试
        /// </summary>
        private ContinueContestViewModel _continueContest;

        /// <summary>
        /// 回答答案列表
        /// </summary>
        private List<AnswerInfo> _answerInfos;

        /// <summary>
        /// 合格分数
        /// </summary>
        private double _passScore;

        /// <summary>
        /// 有无合格分数
        /// </summary>
        private bool _hasPassScore;

        /// <summary>
        /// 是否合格
        /// </summary>
        private bool _isPassExam;

        /// <summary>
        /// 结束答题事件
        /// </summary>
        public Action EndAnswerAction;

        /// <summary>
        /// 考试状态
        /// </summary>
        private ExamState examState;

        /// <summary>
        /// 有无结束考试
        /// </summary>
        private bool _isEndExam;


        /// <summary>
        /// 是否显示答案
        /// </summary>
        private bool _isDisplayAnswer;

        /// <summary>
        /// 是否显示答案
        /// </summary>
        public bool IsDisplayAnswer
        {
            get { return _isDisplayAnswer; }
            set
            {
                // Like the other flag setters here, it raises a change notification only when the
                // value really changes, so bound views are not refreshed for repeated assignments.
                if (_isDisplayAnswer != value)
                {
                    _isDisplayAnswer = value;
                    OnPropertyChanged(() => IsDisplayAnswer);
                }
            }
        }

        /// <summary>
        /// 有无结束考试
        /// </summary>
        public bool IsEndExam
        {
            get { return _isEndExam; }
            set
            {
                if (_isEndExam != value)
                {
                    _isEndExam = value;
                    OnPropertyChanged(() => IsEndExam);
                }
            }
        }

        /// <summary>
        /// 剩余考试次数
        /// </summary>
        public int LimitCount { get; set; }

        /// <summary>
        /// 是否显示考试
        /// </summary>
        public bool IsShowAnswerExam
        {
            // When true, the question list is shown. The loaders set it to false, and OnStartExam
            // sets it to true.
            get { return _isShowAnswerExam; }
            set
            {
                if (_isShowAnswerExam != value)
                {
                    _isShowAnswerExam = value;
                    OnPropertyChanged(() => IsShowAnswerExam);
                }
            }
        }

        /// <summary>
        /// 当前科目列表
        /// </summary>
        public ObservableCollection<SubjectViewModel> Subjects { get; set; }

        /// <summary>
        /// 当前科目
        /// </summary>
        public SubjectViewModel CurrentSubject
        {
            get { return _currentSubject; }
            set
            {
                // This setter has no equality check, so every assignment, even of the same
                // subject, re-evaluates the buttons through CheckButton and then raises the change
                // notification.
                _currentSubject = value;
                CheckButton();
                OnPropertyChanged(() => CurrentSubject);
            }
        }

        /// <summary>
        /// 继续考试
        /// </summary>
        public ContinueContestViewModel ContinueContest
        {
            get { return _continueContest; }
            set
            {
                if (_continueContest != value)
                {
                    _continueContest = value;
                    OnPropertyChanged(() => ContinueContest);
                }
            }
        }

        /// <summary>
        /// 首次考试
        /// </summary>
        public FirstContestViewModel FirstContest
        {
            get { return _firstContest; }
            set
            {
                if (_firstContest != value)
                {
                    _firstContest = value;
                    OnPropertyChanged(() => FirstContest);
                }
            }
        }

        /// <summary>
        /// 下一个科目命令
        /// </summary>
        public ButtonCommand NextCommand { get; set; }

        /// <summary>
        /// 上一个科目命令
        /// </summary>
        public ButtonCommand PreviousCommand { get; set; }

        /// <summary>
        /// 是否是代表考试
        /// </summary>
        public bool IsAgentExam { get; }

        /// <summary>
        /// 是否是banner考试
        /// </summary>
        public bool IsBanner { get; }

        /// <summary>
        /// 是否是常规规则考试
        /// </summary>
        public bool IsTrainingRules { get; }

        /// <summary>
        /// 是否有合格分数
        /// </summary>
        public bool HasPassScore
        {
            get { return _hasPassScore; }
            set
            {
                if (_hasPassScore != value)
                {
                    _hasPassScore = value;
                    OnPropertyChanged(() => HasPassScore);
                }
            }
        }

        /// <summary>
        /// 是否合格
        /// </summary>
        public bool IsPassExam
        {
            get { return _isPassExam; }
            set
            {
                if (_isPassExam != value)
                {
                    _isPassExam = value;
                    OnPropertyChanged(() => IsPassExam);
                }
            }
        }

        /// <summary>
        /// 专家答问页面视图模型
        /// </summary>
        /// <param name="examPaperId">考试ID</param>
        /// <param name="isAgentExam">是否是代表考试</param>
        /// <param name="isTrainingRules">是否是常规培训考试</param>
        public AnswerContestPageViewModel(string examPaperId, bool isAgentExam = false, bool isTrainingRules = false)
        {
            // Only the agent and training-rules flags come from the caller. IsBanner is always the
            // opposite of IsAgentExam.
            IsAgentExam = isAgentExam;
            IsTrainingRules = isTrainingRules;
            IsBanner = !IsAgentExam;
            _examPaperId = examPaperId;
            Subjects = new ObservableCollection<SubjectViewModel>();
            // The four managers are taken from the application-wide AppManager, so this view model
            // depends on them being registered before it is built.
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
            _answerInfos = new List<AnswerInfo>();
            // Submit starts hidden and only appears once CheckButton sees the last subject. Next
            // starts visible and Previous hidden, which fits a first subject.
            SubmitCommand.IsVisible = false;
            NextCommand = new ButtonCommand(OnNext, "NextSubject") { };
            PreviousCommand = new ButtonCommand(OnPrevious, "PreviousSubject") { IsVisible = false };
            // Both panels start hidden, and the loader makes one of them visible once the score
            // info arrives.
            FirstContest = new FirstContestViewModel(IsAgentExam) { IsVisible = false };
            // Both panels raise StartExamExecute into the same handler, so starting a first
            // attempt and continuing an attempt both open the question list the same way.
            ContinueContest = new ContinueContestViewModel() { IsVisible = false }; FirstContest.StartExamExecute += OnStartExam;
            ContinueContest.StartExamExecute += OnStartExam;
            // Agent exams under a Alsaren login use InitData2. Here isInit is false, so that path
            // always goes through the first-contest branch, even when a previous record exists.
            if (_platformManager.LoginSource == LoginSource.Alsaren && IsAgentExam)
            {
                InitData2(false);
            }
            else
            {
                InitData();
            }
        }

        /// <summary>
        /// 检测按钮是否显示
        /// </summary>
        private void CheckButton()
        {
            // Nothing changes while no subject is selected or the list is empty, so the buttons
            // keep whatever visibility they last had.
            if (_currentSubject != null && Subjects.Count > 0)
            {
                // Subject Index is 1-based. With 5 subjects and Index 5, Submit is shown (unless
                // the exam has ended), Next is hidden and Previous is shown. With Index 1,
                // Previous is hidden.
                var index = _currentSubject.Index;
                // In review mode examState is Ended, so Submit stays hidden even on the last
                // subject.
                SubmitCommand.IsVisible = index == Subjects.Count && examState != ExamState.Ended;
                PreviousCommand.IsVisible = _currentSubject.Index > 1;
                NextCommand.IsVisible = index != Subjects.Count;
            }
        }

        /// <summary>
        /// 开始考试
        /// </summary>
        private void OnStartExam(object sender, EventArgs e)
        {
            // Both panels are hidden and the question list is shown before any subject is chosen.
            FirstContest.IsVisible = false;
            ContinueContest.IsVisible = false;
            IsShowAnswerExam = true;
            // Clearing the subject first means the view sees a change from null to the first
            // subject, even if that subject was already current. CheckButton does nothing while
            // the subject is null.
            CurrentSubject = null;
            CheckButton();
            // If no questions were loaded, the page shows an empty list with no subject selected.
            if (Subjects.Count > 0)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    // The selection is made on the main dispatcher because the view binds to
                    // CurrentSubject.
                    CurrentSubject = Subjects[0];
                });
            }
        }

        /// <summary>
        /// 保存答题情况
        /// </summary>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            // Only the current subject is checked for a choice. Submit is visible only on the last
            // subject, so this normally checks the last question.
            if (CurrentSubject.Items.Any(a => a.IsChecked) == false)
            {
                _uiManager.ShowHintMessage("AnswerNotNull");
                return;
            }
            // The cached page is passed to the message box, presumably as the owner the
            // confirmation is shown over.
            var pageViewModel = _uiManager.GetCachedPage(typeof(IAnswerContestPageViewModel));
            var result = await _uiManager.ShowMessageBoxAsync("Prompt", "ConfirmToCommitExam", MessageBoxButtonEnum.OKCancel, pageViewModel);
            if (result == MessageBoxResult.Cancel)
            {
                return;
            }
            // Every subject's checked items are turned into a list of their indexes. For example,
            // if items 1 and 3 are checked, keyOrder is [1, 3].
            foreach (SubjectViewModel record in Subjects)
            {
                if (record.Items != null)
                {
                    List<int> keyOrder = record.Items.Where(a => a.IsChecked).Select(item => item.Index).ToList();
                    // Answers are matched by subject id, so a later submit updates the existing
                    // entry in place instead of adding a duplicate.
                    var sub = _answerInfos.FirstOrDefault(a => a.SubjectId == record.Id);
                    if (sub == null)
                    {
                        _answerInfos.Add(new AnswerInfo(_examPaperId, record.Id, keyOrder));
                    }
                    else
                    {
                        sub.UpdateAnswer(keyOrder);
                    }
                }
            }
            // The button is disabled while the commit is pending so it cannot be pressed twice. It
            // is enabled again afterwards whatever the result.
            SubmitCommand.IsEnabled = false;
            var submitStatus = await _frontPageManager.CommitExamAsync(_examPaperId, _answerInfos);
            if (submitStatus == ExamSubmitResultStatus.Success)
            {
                // This uses the same loader choice as the constructor, but with isInit true, so an
                // agent exam under a Alsaren login lands on the result panel after submitting.
                if (_platformManager.LoginSource == LoginSource.Alsaren && IsAgentExam)
                {
                    InitData2(true);
                }
                else
                {
                    InitData();
                }
                // EndAnswerAction is raised only on success, after the reload has been started.
                // The reload is async void, so it may still be running when listeners are
                // notified.
                EndAnswerAction?.Invoke();
            }
            else if (submitStatus == ExamSubmitResultStatus.ExceedMaxNum)
            {
                // ExceedMaxNum means the server refused because the allowed number of submissions
                // was used up. The page stays as it is.
                _uiManager.ShowHintMessage("SubmitMaxNum");
            }
            else
            {
                _uiManager.ShowHintMessage("SubmitFail");
            }
            SubmitCommand.IsEnabled = true;
        }

        /// <summary>
        /// 上一个科目
        /// </summary>
        private void OnPrevious(object obj)
        {
            try
            {
                if (CurrentSubject == null)
                {
                    return;
                }
                // Index is 1-based, so the previous subject sits at list position Index - 2. For
                // example, Index 3 gives currentSubjectIndex 2 and selects Subjects[1], which is
                // the subject with Index 2.
                var currentSubjectIndex = CurrentSubject.Index - 1;
                if (Subjects.Count > currentSubjectIndex)
                {
                    // On the first subject CheckButton hides Previous. Any exception here is
                    // logged and not rethrown.
                    CurrentSubject = Subjects[currentSubjectIndex - 1];
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("Last Question Fail," + ex);
            }
        }

        /// <summary>
        /// 下一个科目
        /// </summary>
        private void OnNext(object obj)
        {
            try
            {
                if (CurrentSubject == null)
                {
                    return;
                }
                // Moving forward needs an answer to the current question, except in the ended
                // state, where questions are only being reviewed.
                if (CurrentSubject.Items.Any(a => a.IsChecked) == false && examState != ExamState.Ended)
                {
                    _uiManager.ShowHintMessage("AnswerNotNull");
                    return;
                }
                // Because Index is 1-based, Subjects[index] is the next subject. For example, with
                // 5 subjects and Index 2, Subjects[2] is selected, which has Index 3. On the last
                // subject the condition fails and nothing changes.
                var index = CurrentSubject.Index;
                if (Subjects.Count >= (index + 1))
                {
                    CurrentSubject = Subjects[index];
                    // The log line records how many of the new subject's attachments are images
                    // and how many are videos.
                    Logger.WriteLineInfo($"Next Question " +
                                         $"CurrentSubject.Images.Count:{CurrentSubject.Images.Count}," +
                                         $"image:{CurrentSubject.Images?.Where(f => !f.IsVideo).Count()}," +
                                         $"Video:{CurrentSubject.Images?.Where(f => f.IsVideo)?.Count()}");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError("Next Question Fail," + ex);
            }
        }

        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private async void InitData2(bool isInit)
        {
            try
            {
                // With no paper id nothing is loaded, and the finally block still resets IsBusy.
                if (string.IsNullOrEmpty(_examPaperId))
                {
                    return;
                }
                IsBusy = true;
                // The score info holds the exam state, the last attempt's record id, the scores,
                // the submit count and the exam details.
                var scoreInfo = await _frontPageManager.GetExamScoreInfoAsync(_examPaperId);//得出当前答题情况
                if (scoreInfo == null)
                {
                    return;
                }
                examState = scoreInfo.ExamState;
                var examInfo = scoreInfo.ExamInfo;
                HasPassScore = examInfo.HasPassScore;
                _passScore = examInfo.PassScore;
                // IsPassExam is updated only when the exam defines a pass score. Otherwise it
                // keeps its previous value.
                if (HasPassScore)
                {
                    IsPassExam = scoreInfo.CurrentScore >= _passScore;
                }
                Description = examInfo?.Title;
                // A non-empty record id means an attempt already exists. That record only matters
                // when isInit is true.
                if (string.IsNullOrEmpty(scoreInfo.Id) == false && isInit)
                {
                    FirstContest.IsVisible = false;
                    ContinueContest.IsVisible = true;
                    IsShowAnswerExam = false;
                    if (examInfo != null)
                    {
                        LimitCount = examInfo.LimitCount;
                    }
                    // When LimitCount is positive, leaveCount is the number of submissions left,
                    // never below 0. For example, with LimitCount 3 and SubmitCount 1, leaveCount
                    // is 2, and with SubmitCount 5 it is 0.
                    var leaveCount = -1;
                    if (LimitCount > 0)
                    {
                        var leaveSubmitCount = LimitCount - scoreInfo.SubmitCount;
                        leaveCount = leaveSubmitCount > 0 ? leaveSubmitCount : 0;
                        ContinueContest.IsLimCount = false;
                    }
                    else
                    {
                        // A limit of zero or less is treated as unlimited: IsLimCount is set and
                        // leaveCount becomes 0. That 0 sends it to the branch below that hides the
                        // result and the continue button.
                        leaveCount = 0;
                        ContinueContest.IsLimCount = true;
                    }
                    ContinueContest.IsPassExam = IsPassExam;
                    ContinueContest.UpdateScore(scoreInfo.CurrentScore, scoreInfo.TotalScore);
                    ContinueContest.UpdateCorrectCount(scoreInfo.CorrectCount, scoreInfo.TotalCount);
                    // Continuing is offered only when submissions remain and the user has not
                    // passed. The questions are loaded only while the exam is still open.
                    if (leaveCount != 0 && IsPassExam == false)
                    {
                        if (examState == ExamState.Started)
                        {
                            await InitExamInfo();
                            ContinueContest.ShowExamResult = true;
                            ContinueContest.ContinueExamCommand.IsVisible = true;
                        }
                        else
                        {
                            // Otherwise the continue button is relabelled "Ended" and hidden.
                            ContinueContest.ContinueExamCommand.Description = "Ended";
                            ContinueContest.ContinueExamCommand.IsVisible = false;
                        }
                    }
                    else
                    {
                        ContinueContest.ShowExamResult = false;
                        ContinueContest.ContinueExamCommand.IsVisible = false;
                    }
                }
                else
                {
                    // Both panels start hidden here. Each case below decides what becomes visible.
                    FirstContest.IsVisible = false;
                    ContinueContest.IsVisible = false;
                    IsShowAnswerExam = false;
                    // The user's nickname and hospital are taken from the current account and may
                    // be null.
                    var behavior = _accountManager.CurrentAccountDetail;//得出用户的名称
                    if (examInfo != null)
                    {
                        // The start and end times are formatted with a year, month and day pattern
                        // for display on the panel.
                        var start = examInfo.StartTime.ToString("yyyy年MM月dd号");
                        var end = examInfo.EndTime.ToString("yyyy年MM月dd号");
                        FirstContest.Name = behavior?.NickName;
                        FirstContest.HospitalName = behavior?.Hospital;
                        FirstContest.Title = examInfo.Title;
                        FirstContest.ExamDescription = examInfo.Description;
                        FirstContest.StartTime = start;
                        FirstContest.EndTime = end;
                        FirstContest.TotalCount = examInfo.TotalCount;
                        FirstContest.TotalScore = examInfo.TotalScore;
                    }
                    switch (examState)
                    {
                        case ExamState.Started:
                            // User details are shown only for non-agent exams.
                            if (IsAgentExam == false)
                            {
                                FirstContest.IsShowUserInfo = true;
                            }
                            // While the exam is open, the questions are loaded and the start
                            // command is executed directly. The panel is skipped instead of
                            // waiting for the user to press start.
                            await InitExamInfo();
                            FirstContest.IsVisible = false;
                            FirstContest.StartExamCommand.Execute(null);
                            break;
                        case ExamState.Ended:
                            // If the ended exam has result text, the results panel shows only that
                            // text, with the remaining count and the score hidden.
                            if (string.IsNullOrEmpty(examInfo?.ExamResult) == false)
                            {
                                FirstContest.IsVisible = false;
                                ContinueContest.IsVisible = true;
                                ContinueContest.ShowLeaveCount = false;
                                ContinueContest.ShowScoreInfo = false;
                                ContinueContest.ShowExamResult = string.IsNullOrEmpty(examInfo?.ExamResult) == false;
                                ContinueContest.ExamResult = examInfo?.ExamResult;
                            }
                            else
                            {
                                // With no result text, start is disabled. If at least one
                                // submission exists, the submitted questions are loaded in review
                                // mode.
                                FirstContest.StartExamCommand.Description = "HasEnded";
                                FirstContest.StartExamCommand.IsEnabled = false;
                                IsEndExam = scoreInfo.SubmitCount > 0;
                                if (IsEndExam)
                                {
                                    await LoadReviewExamScoreInfo();
                                }
                            }

                            ContinueContest.ContinueExamCommand.IsVisible = false;
                            // In every ended case the review command is executed directly, without
                            // waiting for the user.
                            FirstContest.ReviewOfExaminationQuestionsCommand.Execute(null);
                            break;

                        case ExamState.NotStarted:
                            // Before the exam opens, the panel is shown with a disabled start
                            // button labelled "NotStarted".
                            FirstContest.IsVisible = true;
                            FirstContest.StartExamCommand.Description = "NotStarted";
                            FirstContest.StartExamCommand.IsEnabled = false;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a nested load, is logged and not rethrown. The
                // finally block still clears IsBusy.
                Logger.WriteLineError($"Init data fail, ex :{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private async void InitData()
        {
            try
            {
                if (string.IsNullOrEmpty(_examPaperId))
                {
                    return;
                }
                IsBusy = true;
                // This loader is used for every case except agent exams under an Alsaren login.
                var scoreInfo = await _frontPageManager.GetExamScoreInfoAsync(_examPaperId);//得出当前答题情况
                if (scoreInfo == null)
                {
                    return;
                }
                examState = scoreInfo.ExamState;
                var examInfo = scoreInfo.ExamInfo;
                // If the exam details are missing, the pass settings and title keep their previous
                // values. On the first load _passScore is still 0.
                if (examInfo == null)
                {
                    Logger.WriteLineError("can not get exam info by examPaperId:" + _examPaperId);
                }
                else
                {
                    HasPassScore = examInfo.HasPassScore;
                    _passScore = examInfo.PassScore;
                    Description = examInfo?.Title;
                }
                // This compares the score with the pass score even when the exam defines none. For
                // example, a score of 60 against a pass score of 60 counts as passed.
                IsPassExam = scoreInfo.CurrentScore >= _passScore;
                // This value can only go from true to false. It stays true only if it was already
                // true, the exam has not ended, and the user has not passed an exam that has a
                // pass score.
                ContinueContest.ShowLeaveCount = examState != ExamState.Ended && ContinueContest.ShowLeaveCount == true && !(IsPassExam && examInfo.HasPassScore);
                // A record id means at least one attempt exists, so the results panel is shown
                // instead of the first-attempt panel.
                if (string.IsNullOrEmpty(scoreInfo.Id) == false)
                {
                    FirstContest.IsVisible = false;
                    ContinueContest.IsVisible = true;//用于展示考试情况【首次考试、继续考试】
                    IsShowAnswerExam = false;
                    if (examInfo != null)
                    {
                        LimitCount = examInfo.LimitCount;
                    }
                    // Here leaveCount stays -1 when there is no limit, and it is shown as the
                    // translated "Unlimited". With a positive limit it is the number of
                    // submissions left, never below 0.
                    var leaveCount = -1;
                    if (LimitCount > 0)
                    {
                        var leaveSubmitCount = LimitCount - scoreInfo.SubmitCount;
                        leaveCount = leaveSubmitCount > 0 ? leaveSubmitCount : 0;
                    }

                    ContinueContest.UpdateScore(scoreInfo.CurrentScore, scoreInfo.TotalScore);
                    ContinueContest.UpdateCorrectCount(scoreInfo.CorrectCount, scoreInfo.TotalCount);
                    ContinueContest.CurrentRanking = scoreInfo.Ranking;
                    ContinueContest.LeaveSubmitCount = leaveCount >= 0 ? leaveCount.ToString() : TranslateHelper.Translate("Unlimited");
                    // Each rank row gets both its own ranking and the user's ranking, so each row
                    // can compare itself with the user.
                    var rankInfoes = scoreInfo.RankInfoes.Select(a => new RankInfoViewModel(a.Name, a.HospitalName, a.Ranking, scoreInfo.Ranking, a.Score)).ToList();
                    ContinueContest.UpdateRankInfoes(rankInfoes);
                    // While submissions remain and the exam is open, the questions are loaded in
                    // the background for continuing. The continue button keeps its current
                    // visibility.
                    if (leaveCount != 0 && examState != ExamState.Ended)
                    {
                        if (examState == ExamState.Started)
                        {
                            await InitExamInfo();
                        }
                        else
                        {
                            ContinueContest.ContinueExamCommand.Description = "Ended";
                            ContinueContest.ContinueExamCommand.IsVisible = false;
                        }
                    }
                    else
                    {
                        ContinueContest.ContinueExamCommand.IsVisible = false;
                    }

                    // Result text is shown only once the exam has ended and text is present. If
                    // the exam also has no pass score, the remaining-count display is hidden.
                    ContinueContest.ShowExamResult = examState == ExamState.Ended && string.IsNullOrEmpty(examInfo?.ExamResult) == false;
                    if (ContinueContest.ShowExamResult && !HasPassScore)
                    {
                        ContinueContest.ShowLeaveCount = false;
                    }

                    if (examState == ExamState.Ended)//考题已结束
                    {
                        FirstContest.StartExamCommand.Description = "HasEnded";
                        FirstContest.StartExamCommand.IsEnabled = false;
                        // Review mode is entered only for exams the user has submitted at least
                        // once, and never for training-rules exams.
                        IsEndExam = scoreInfo.SubmitCount > 0 && !IsTrainingRules;
                        if (IsEndExam)
                        {
                            await LoadReviewExamScoreInfo();
                        }
                    }
                    ContinueContest.ExamResult = examInfo?.ExamResult;
                }
                else
                {
                    // With no attempt on record, the first-attempt panel is shown with the user's
                    // and the exam's details.
                    FirstContest.IsVisible = true;
                    ContinueContest.IsVisible = false;
                    IsShowAnswerExam = false;
                    var behavior = _accountManager.CurrentAccountDetail;//得出用户的名称
                    if (examInfo != null)
                    {
                        var start = examInfo.StartTime.ToString("yyyy年MM月dd号");
                        var end = examInfo.EndTime.ToString("yyyy年MM月dd号");
                        FirstContest.Name = behavior?.NickName;
                        FirstContest.HospitalName = behavior?.Hospital;
                        FirstContest.Title = examInfo.Title;
                        FirstContest.ExamDescription = examInfo.Description;
                        FirstContest.StartTime = start;
                        FirstContest.EndTime = end;
                        FirstContest.TotalCount = examInfo.TotalCount;
                        FirstContest.TotalScore = examInfo.TotalScore;
                    }
                    switch (examState)
                    {
                        case ExamState.Started:
                            if (IsAgentExam == false)
                            {
                                FirstContest.IsShowUserInfo = true;
                            }
                            // For an open exam the questions are preloaded. The panel stays
                            // visible until the user starts, which runs OnStartExam.
                            await InitExamInfo();
                            break;
                        case ExamState.Ended:
                            // An ended exam with result text swaps to the results panel, showing
                            // only that text.
                            if (string.IsNullOrEmpty(examInfo?.ExamResult) == false)
                            {
                                FirstContest.IsVisible = false;
                                ContinueContest.IsVisible = true;
                                ContinueContest.ShowLeaveCount = false;
                                ContinueContest.ShowScoreInfo = false;
                                ContinueContest.ShowExamResult = string.IsNullOrEmpty(examInfo?.ExamResult) == false;
                                ContinueContest.ExamResult = examInfo?.ExamResult;
                            }

                            // In every ended case start is disabled, and review mode follows the
                            // same submit-count and training-rules rule as above.
                            FirstContest.StartExamCommand.Description = "HasEnded";
                            FirstContest.StartExamCommand.IsEnabled = false;
                            IsEndExam = scoreInfo.SubmitCount > 0 && !IsTrainingRules;
                            if (IsEndExam)
                            {
                                await LoadReviewExamScoreInfo();
                            }
                            ContinueContest.ContinueExamCommand.IsVisible = false;
                            break;
                        case ExamState.NotStarted:
                            // A not-yet-open exam keeps the panel visible with a disabled start
                            // button labelled "NotStarted".
                            FirstContest.StartExamCommand.Description = "NotStarted";
                            FirstContest.StartExamCommand.IsEnabled = false;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Init data fail, ex :{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// 加载陈题
        /// </summary>
        private async Task LoadReviewExamScoreInfo()
        {
            // This fetches the exam along with the user's submitted answers, so the questions can
            // be shown read-only.
            ExamInfo examInfo = await _frontPageManager.LoadReviewExamScoreInfo(_examPaperId);
            if (examInfo != null)
            {
                // Subjects and IsDisplayAnswer are changed on the main dispatcher because the view
                // is bound to them.
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Subjects.Clear();
                    IsDisplayAnswer = examInfo.IsDisplayAnswer;
                });
                foreach (var record in examInfo.Subjects)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // Each subject is added in its own dispatcher call and marked as review.
                        // Whether answers are shown comes from the exam's own setting.
                        Subjects.Add(new SubjectViewModel(record, IsDisplayAnswer) { IsReview = true });
                    });
                }
                if (Subjects.Count > 0)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // Selecting the first subject runs CheckButton. With examState Ended,
                        // Submit stays hidden during review.
                        CurrentSubject = Subjects[0];
                    });
                }
            }
            // The pending answer list is cleared even when nothing was loaded, so no answers from
            // an earlier attempt carry over.
            _answerInfos.Clear();
        }


        /// <summary>
        /// 加载考试内容
        /// </summary>
        private async Task InitExamInfo()
        {
            // This loads a fresh copy of the questions for answering. It is used both for a first
            // attempt and for continuing one.
            ExamInfo examInfo = await _frontPageManager.LoadExamAsync(_examPaperId);
            if (examInfo != null)
            {

                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Subjects.Clear();
                });
                foreach (var record in examInfo.Subjects)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // Answers are never shown here, because the subjects are built with the
                        // answer display turned off.
                        Subjects.Add(new SubjectViewModel(record, false));
                    });
                }
                if (Subjects.Count > 0)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        // The first subject is selected right away, so the buttons are correct
                        // once the question list is shown.
                        CurrentSubject = Subjects[0];
                    });
                }
            }
            // The pending answer list is cleared so the next submit builds its answers only from
            // this set of questions.
            _answerInfos.Clear();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void DoDispose()
        {
            // Only the base cleanup runs. The handlers added to both panels' StartExamExecute
            // events are not removed here.
            base.DoDispose();
        }

    }
}
