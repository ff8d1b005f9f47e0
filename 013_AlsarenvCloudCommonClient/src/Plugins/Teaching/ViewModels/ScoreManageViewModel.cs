using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using System.Collections.ObjectModel;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Helpers.Extensions;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ScoreManageViewModel : AbstractTeachingTabItemViewModel
    {
        private bool _isTodoMenu;
        private bool _isAssistant;
        /// <summary>
        /// One-based number of the last objective page loaded; only the objective path reads it,
        /// and each full reload resets it to 1.
        /// </summary>
        private int _pageIndex = 1;
        /// <summary>
        /// Rows per objective page; a page shorter than this tells OnExecuteShowMore that the end
        /// was reached.
        /// </summary>
        private int _pageSize = 20;

        private ExamType _selectedExamType;
        /// <summary>
        /// Kept in step with SelectedExamType by OnSelectedExamTypeChanged, and read by every
        /// loader to pick the data source.
        /// </summary>
        private bool _isObjectiveExam;

        private IFrontPageManager _frontPageManager;

        private readonly IvCloudClientManager _clientManger;

        /// <summary>
        /// Gets or sets the answer sheets.
        /// </summary>
        /// <value>The answer sheets.</value>
        public ObservableCollection<AnswerSheetDataViewModel> AnswerSheets { get; set; }

        /// <summary>
        /// Gets or sets the evaluate command.
        /// </summary>
        /// <value>The evaluate command.</value>
        public ButtonCommand EvaluateCommand { get; set; }

        /// <summary>
        /// Gets or sets the view detail command.
        /// </summary>
        /// <value>The view detail command.</value>
        public ButtonCommand ViewDetailCommand { get; set; }

        /// <summary>
        /// Gets or sets the show more command.
        /// </summary>
        /// <value>The show more command.</value>
        public ButtonCommand ShowMoreCommand { get; set; }

        /// <summary>
        /// Gets or sets the refresh command.
        /// </summary>
        /// <value>The refresh command.</value>
        public ButtonCommand RefreshCommand { get; set; }

        public ObservableCollection<ExamType> ExamTypes { get; }
        /// <summary>
        /// 待办菜单/已办菜单切换
        /// </summary>
        /// <value><c>true</c> if this instance is todo menu; otherwise, <c>false</c>.</value>
        public bool IsTodoMenu
        {
            get => _isTodoMenu;
            set
            {
                if (value && SelectedExamType == ExamType.ObjectiveExam)
                {
                    return;
                }
                _isTodoMenu = value;
                // There is no equality check, so assigning the current value again still reloads
                // the first page.
                GetLatestData();
                OnPropertyChanged(() => IsTodoMenu);
                OnPropertyChanged(() => ShowMarkEndOperationHeader);
            }
        }

        /// <summary>
        /// 助教权限
        /// </summary>
        /// <value><c>true</c> if this instance is assistant; otherwise, <c>false</c>.</value>
        public bool IsAssistant
        {
            get { return _isAssistant; }
            set
            {
                _isAssistant = value;
                OnPropertyChanged(() => IsAssistant);
            }
        }

        /// <summary>
        /// Gets the latest data from server when the value of property 'IsTodoMenu' on change.
        /// </summary>
        private async void GetLatestData()
        {
            try
            {
                // The class id, and the account id below, may be null when no class is selected or
                // no account detail is loaded; they are passed on as they are.
                var classId = AppManager.Instance.GetManager<ITeachingManager>().SelectedClass?.Id;
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);
                // A reload always restarts at page 1 and empties the list before the request, so
                // rows from the previous menu or type never mix with the new ones.
                _pageIndex = 1;
                AnswerSheets.Clear();
                if (IsObjectiveExam) // 获取最新客观评估
                {
                    var accountId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail?.Id;
                    var data = await _frontPageManager.FindObjectiveClassLinkedPaperScoreRecord(classId, accountId, _pageIndex, _pageSize);
                    AnswerSheets.AddRange(ConvertToAnswerSheetViewModel(data));
                }
                else // 获取最新主观评估
                {
                    // Offset 0 asks for the newest subjective sheets; nothing is added to
                    // AnswerSheets here, because subjective rows enter it only through
                    // OnAnswerSheetCollectionChanged.
                    await TeachingManager.GetLatestAnswerSheets(0, classId, !IsTodoMenu);
                }
                // The finally block still runs after this return, so IsBusy is lowered on success
                // and on failure alike.
                return;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SearchLatestAnswerSheets ex:{ex}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = false);
            }
        }

        public ScoreManageViewModel(string actionDescription, bool isAssistant = false)
            : base(actionDescription)
        {
            _isAssistant = isAssistant;
            // The field is set directly rather than through IsTodoMenu so that construction does
            // not start a data load.
            _isTodoMenu = true;

            _clientManger = AppManager.Instance.GetManager<IvCloudClientManager>();

            AnswerSheets = new ObservableCollection<AnswerSheetDataViewModel>();

            EvaluateCommand = new ButtonCommand(OnEvaluate);
            ViewDetailCommand = new ButtonCommand(OnViewDetail);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");

            ExamTypes = new ObservableCollection<ExamType>();
            ExamTypes.Add(ExamType.SubjectiveExam);
            ExamTypes.Add(ExamType.ObjectiveExam);

            _frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();

            // Without a teaching manager the handler is never attached, and subjective rows never
            // reach the list.
            if (TeachingManager != null)
            {
                TeachingManager.AnswerSheetCollectionChanged += OnAnswerSheetCollectionChanged;
            }
        }
        public ExamType SelectedExamType
        {
            get => _selectedExamType;
            set
            {
                // Only a real change runs OnSelectedExamTypeChanged, so choosing the same type
                // again does not reload.
                if (_selectedExamType != value)
                {
                    _selectedExamType = value;
                    OnSelectedExamTypeChanged();
                    OnPropertyChanged(() => SelectedExamType);
                }
            }
        }

        public bool IsObjectiveExam
        {
            get => _isObjectiveExam;
            set
            {
                if (_isObjectiveExam != value)
                {
                    _isObjectiveExam = value;
                    OnPropertyChanged(() => IsObjectiveExam);
                    OnPropertyChanged(() => ShowMarkEndOperationHeader);
                }
            }
        }

        private void OnSelectedExamTypeChanged()
        {
            AnswerSheets.Clear();
            // IsObjectiveExam must be updated first, because both IsTodoMenu and GetLatestData
            // read it to decide what to load.
            IsObjectiveExam = _selectedExamType == ExamType.ObjectiveExam;
            if (IsObjectiveExam)
            {
                IsTodoMenu = false;
            }
            else
            {
                GetLatestData();
            }
        }

        private void OnRefresh(object obj)
        {
            // Refresh goes through InitData, which for subjective sheets uses the per-account
            // request and passes IsAssistant, unlike GetLatestData.
            InitData();
        }

        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                var pageIndex = 0;
                var classId = AppManager.Instance.GetManager<ITeachingManager>().SelectedClass?.Id;
                var accountId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail?.Id;
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);
                if (IsObjectiveExam) //  加载更多
                {
                    // The next page is requested first; if it comes back null or shorter than
                    // _pageSize, the counter steps back so that a later ShowMore asks for the same
                    // page again. With 20 per page, a page 3 of 7 rows leaves _pageIndex at 2.
                    _pageIndex++;
                    var data = await _frontPageManager.FindObjectiveClassLinkedPaperScoreRecord(classId, accountId, _pageIndex, _pageSize);
                    if (data == null || data.Count < _pageSize)
                    {
                        _pageIndex--;
                    }
                    // Records already shown are skipped by Id, so a page requested a second time
                    // adds no duplicates.
                    foreach (var item in ConvertToAnswerSheetViewModel(data))
                    {
                        if (!AnswerSheets.Any(x => x.Id == item.Id))
                        {
                            AnswerSheets.Add(item);
                        }
                    }
                }
                else
                {
                    // Subjective paging uses the number of rows already shown as the offset; with
                    // 40 rows shown, the request asks for sheets from 40 on.
                    pageIndex = AnswerSheets.Count;
                    await TeachingManager.GetAnswerSheetsByAccountId(pageIndex, classId, !IsTodoMenu, IsAssistant);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"GetMoreAnswerSheets failed, ex:{ex}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = false);
            }
        }

        /// <summary>
        /// Called when [evaluate].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnEvaluate(object obj)
        {
            // The command parameter is the answer sheet id in string form; a null or empty
            // parameter does nothing.
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var id = obj.ToString();
                var answerSheet = TeachingManager.AnswerSheetsByTeacher.FirstOrDefault(a => a.Id == id);
                // The lookup is FirstOrDefault, so an id the manager no longer has is ignored.
                if (answerSheet == null)
                {
                    return;
                }
                // Regular sheets open the edit page with true as its third argument, where
                // OnViewDetail passes false; mutual-evaluation sheets open the mutual evaluation
                // check page instead.
                if (!answerSheet.IsMutualEvaluation)
                {
                    var viewModel = new TeachingEditViewModel(answerSheet.ImageToken, answerSheet, true);
                    UIManager.ShowPageAsync<ITeachingEditViewModel>(viewModel);
                }
                else
                {
                    var viewModel = new MutualEvaluationCheckViewModel(answerSheet.ImageToken, answerSheet);
                    UIManager.ShowPageAsync<IMutualEvaluationCheckViewModel>(viewModel);
                }
            }
        }

        /// <summary>
        /// Called when [view detail].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnViewDetail(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                var id = obj.ToString();
                // Only AnswerSheetsByTeacher is searched, so a row whose id is not in that list
                // opens nothing.
                var answerSheet = TeachingManager.AnswerSheetsByTeacher.FirstOrDefault(a => a.Id == id);
                if (answerSheet == null)
                {
                    return;
                }
                // The dispatch matches OnEvaluate, except that the edit page gets false and
                // mutual-evaluation sheets open the result page instead of the check page.
                if (!answerSheet.IsMutualEvaluation)
                {
                    var viewModel = new TeachingEditViewModel(answerSheet.ImageToken, answerSheet, false);
                    UIManager.ShowPageAsync<ITeachingEditViewModel>(viewModel);
                }
                else
                {
                    var viewModel = new MutualEvaluationResultViewModel(answerSheet.ImageToken, answerSheet);
                    UIManager.ShowPageAsync<IMutualEvaluationResultViewModel>(viewModel);
                }

            }
        }

        /// <summary>
        /// Full reload used by Refresh: like GetLatestData it resets to page 1 and clears the list,
        /// but the subjective request goes through GetAnswerSheetsByAccountId with the current
        /// IsAssistant value.
        /// </summary>
        public override async void InitData()
        {
            try
            {
                var classId = AppManager.Instance.GetManager<ITeachingManager>().SelectedClass?.Id;
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);
                var accountId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail?.Id;
                _pageIndex = 1;
                AnswerSheets.Clear();
                if (IsObjectiveExam) // 获取最新客观评估
                {
                    var data = await _frontPageManager.FindObjectiveClassLinkedPaperScoreRecord(classId, accountId, _pageIndex, _pageSize);
                    AnswerSheets.AddRange(ConvertToAnswerSheetViewModel(data));
                }
                else // 获取最新主观评估我的或者我的任务
                {
                    await TeachingManager.GetAnswerSheetsByAccountId(0, classId, !IsTodoMenu, IsAssistant);
                }
                return;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get Scores failed, ex:{ex}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = false);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show mark end operation header].
        /// </summary>
        /// <value><c>true</c> if [show mark end operation header]; otherwise, <c>false</c>.</value>
        public bool ShowMarkEndOperationHeader => !IsTodoMenu && !IsObjectiveExam;

        /// <summary>
        /// Wraps each record, in the records' order, in a row view model whose second argument is
        /// true, the same value that non-assistant rows get in OnAnswerSheetCollectionChanged.
        /// </summary>
        private IEnumerable<AnswerSheetDataViewModel> ConvertToAnswerSheetViewModel(List<AnswerSheet> data)
        {
            List<AnswerSheetDataViewModel> result = new List<AnswerSheetDataViewModel>();
            foreach (var item in data)
            {
                result.Add(new AnswerSheetDataViewModel(item, true));
            }
            return result;
        }

        private void OnAnswerSheetCollectionChanged(object sender, CollectionChangedArgs<AnswerSheet> args)
        {
            // Removed sheets are matched by Id; when no row matches, Remove receives null and
            // leaves the list unchanged.
            if (args.RemovedItems != null)
            {
                foreach (AnswerSheet item in args.RemovedItems)
                {
                    AnswerSheets.Remove(AnswerSheets.FirstOrDefault(a => a.Id == item.Id));
                }
            }
            if (args.AddedItems != null)
            {
                foreach (AnswerSheet item in args.AddedItems)
                {
                    // For an assistant, a sheet gets false when a teacher evaluator has ended
                    // marking and that evaluator is a different account. For example, if evaluator
                    // A ended marking and the current account is B, the result is false; no
                    // evaluator, unfinished marking, or A itself gives true.
                    if (IsAssistant)
                    {
                        bool isMarkingEnd = true;
                        if (item.TeacherEvaluator != null && item.TeacherEvaluator.IsMarkingEnd && item.TeacherEvaluator.EvaluatorId != _clientManger.Account.AccountId)
                        {
                            isMarkingEnd = false;
                        }
                        // Each new row is inserted at the sheet's position in the manager's list,
                        // so AnswerSheets follows the manager's order instead of appending at the
                        // end.
                        AnswerSheets.Insert(TeachingManager.AnswerSheetsByTeacher.ToList().IndexOf(item), new AnswerSheetDataViewModel(item, isMarkingEnd));
                    }
                    else
                    {
                        AnswerSheets.Insert(TeachingManager.AnswerSheetsByTeacher.ToList().IndexOf(item), new AnswerSheetDataViewModel(item, true));
                    }
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            // The rows are cleared before the base class clears its own state.
            AnswerSheets.Clear();
            base.Clear();
        }
    }
}
