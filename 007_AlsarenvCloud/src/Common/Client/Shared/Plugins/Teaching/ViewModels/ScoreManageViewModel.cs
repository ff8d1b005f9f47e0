/*
 * Backs the score-management tab, which lists answer sheets for a teacher or an assistant. The
 * loading methods clear the list and ask TeachingManager to fetch a page. Rows are added to
 * AnswerSheets only through the AnswerSheetCollectionChanged handler, which inserts and removes
 * view models at positions that follow TeachingManager.AnswerSheetsByTeacher. IsTodoMenu picks
 * which set is fetched (it is passed negated as a flag), and IsAssistant adds both a fetch flag
 * and a visibility filter. Evaluate and ViewDetail look up a sheet by id and open either the edit
 * page or a mutual-evaluation page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ScoreManageViewModel : AbstractTeachingTabItemViewModel
    {
        private bool _isTodoMenu;
        private bool _isAssistant;
        /// <summary>
        /// Read only in the assistant filter, to compare the marking teacher with the current
        /// account id.
        /// </summary>
        private readonly IvCloudClientManager _clientManger;
        public ObservableCollection<AnswerSheetDataViewModel> AnswerSheets { get; set; }
        public ButtonCommand EvaluateCommand { get; set; }
        public ButtonCommand ViewDetailCommand { get; set; }
        public ButtonCommand ShowMoreCommand { get; set; }
        public ButtonCommand RefreshCommand { get; set; }

        /// <summary>
        /// The setter has no equality check, so assigning the current value still triggers a
        /// reload.
        /// </summary>
        public bool
            IsTodoMenu
        {
            get => _isTodoMenu;
            set
            {
                _isTodoMenu = value;
                GetLatestData();
                OnPropertyChanged(() => IsTodoMenu);
            }
        }
        public bool IsAssistant
        {
            get => _isAssistant;
            set
            {
                _isAssistant = value;
                OnPropertyChanged(() => IsAssistant);
            }
        }
        /// <summary>
        /// Reloads from offset 0 through GetLatestAnswerSheets without the IsAssistant flag. Being
        /// async void, it catches exceptions itself, and the finally block resets IsBusy on either
        /// path.
        /// </summary>
        private async void GetLatestData()
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() => { IsBusy = true; });
                // Emptied before the fetch so that rows inserted by the collection-changed handler
                // start from an empty list.
                AnswerSheets.Clear();
                await TeachingManager.GetLatestAnswerSheets(0, !IsTodoMenu);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SearchLatestAnswerSheets ex:{e}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = false);
            }
        }

        public ScoreManageViewModel(string actionDescription,bool isAssistant = false)
            : base(actionDescription)
        {
            // Fields are set directly so that the IsTodoMenu setter's reload does not run during
            // construction.
            _isAssistant = isAssistant;
            _isTodoMenu = true;
            _clientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            AnswerSheets = new ObservableCollection<AnswerSheetDataViewModel>();
            EvaluateCommand = new ButtonCommand(OnEvaluate);
            ViewDetailCommand = new ButtonCommand(OnViewDetail);
            ShowMoreCommand = new ButtonCommand(OnExecuteShowMore);
            RefreshCommand = new ButtonCommand(OnRefresh, "Refresh");
            // Without a TeachingManager the handler is never attached, and the list stays empty.
            if (TeachingManager != null)
            {
                TeachingManager.AnswerSheetCollectionChanged += OnAnswerSheetCollectionChanged;
            }
        }

        private void OnRefresh(object obj)
        {
            InitData();
        }

        private async void OnExecuteShowMore(object obj)
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);
                int pageIndex = AnswerSheets.Count;
                // The offset is the number of rows already loaded: with 20 rows shown, the request
                // starts at 20 and the new sheets arrive through the handler.
                await TeachingManager.GetAnswerSheetsByAccountId(AnswerSheets.Count,!IsTodoMenu, IsAssistant);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetMoreAnswerSheets failed, ex:{e}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }

        }

        /// <summary>
        /// The command parameter's ToString is taken as the sheet id and looked up in
        /// AnswerSheetsByTeacher. A plain sheet opens the edit page with true as the last argument;
        /// a mutual-evaluation sheet opens the check page.
        /// </summary>
        private void OnEvaluate(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                string answerSheetId = obj.ToString();
                var answerSheet = TeachingManager.AnswerSheetsByTeacher.FirstOrDefault(a => a.Id == answerSheetId);
                // FirstOrDefault gives null when the id is not in AnswerSheetsByTeacher, which is
                // ignored.
                if (answerSheet == null)
                {
                    return;
                }
                if (!answerSheet.IsMutualEvaluation)
                {
                    var context = new TeachingEditViewModel(answerSheet.ImageToken,answerSheet, true);
                    UIManager.ShowPageAsync<ITeachingEditViewModel>(context);
                }
                else 
                {
                    var result = new MutualEvaluationCheckViewModel(answerSheet.ImageToken, answerSheet);
                    UIManager.ShowPageAsync<IMutualEvaluationCheckViewModel>(result);
                }
            }
        }

        /// <summary>
        /// Same lookup as OnEvaluate, but a plain sheet opens the edit page with false, and a
        /// mutual-evaluation sheet opens the result page instead of the check page.
        /// </summary>
        private void OnViewDetail(object obj)
        {
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                string answerSheetId = obj.ToString();
                var answerSheet = TeachingManager.AnswerSheetsByTeacher.FirstOrDefault(a => a.Id == answerSheetId);
                if (answerSheet == null)
                {
                    return;
                }
                if (!answerSheet.IsMutualEvaluation) 
                {
                    var context = new TeachingEditViewModel(answerSheet.ImageToken, answerSheet, false);
                    UIManager.ShowPageAsync<ITeachingEditViewModel>(context);
                }
                else 
                {
                    var result = new MutualEvaluationResultViewModel(answerSheet.ImageToken, answerSheet);
                    UIManager.ShowPageAsync<IMutualEvaluationResultViewModel>(result);
                }
            }
        }

        /// <summary>
        /// Full reload from offset 0 with both the IsTodoMenu and IsAssistant flags; the refresh
        /// command routes here.
        /// </summary>
        public override async void InitData()
        {
            try
            {
                PlatformManager.MainDispatcher.Invoke(() => IsBusy = true);
                AnswerSheets.Clear();
                await TeachingManager.GetAnswerSheetsByAccountId(0, !IsTodoMenu, IsAssistant);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Scores failed, ex:{e}");
            }
            finally
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsBusy = false;
                });
            }
        }

        private void OnAnswerSheetCollectionChanged(object sender, CollectionChangedArgs<AnswerSheet> args)
        {
            if (args.RemovedItems != null)
            {
                foreach (var item in args.RemovedItems)
                {
                    // A sheet with no matching row gives null, and
                    // ObservableCollection.Remove(null) returns false without changing the list.
                    AnswerSheets.Remove(AnswerSheets.FirstOrDefault(a => a.Id == item.Id));
                }
            }
            if (args.AddedItems != null)
            {
                foreach (var item in args.AddedItems)
                {
                    if (IsAssistant)
                    {
                        //辅助教室过滤逻辑，老师存在评分结果且老师Id与当前用户Id不相等考试将不会显示；
                        var isVisible = true;
                        // Rows that fail the filter are still inserted, with isVisible false, so
                        // row positions keep matching the manager's list. For example, if marking
                        // was finished by another account, the row is added but hidden.
                        if (item.TeacherEvaluator != null && item.TeacherEvaluator.IsMarkingEnd && item.TeacherEvaluator.EvaluatorId != _clientManger.Account.AccountId)
                        {
                            isVisible = false;
                        }
                        // The insert position is the sheet's index in AnswerSheetsByTeacher: a
                        // sheet at position 3 there is inserted at 3 here, which keeps both lists
                        // in the same order.
                        AnswerSheets.Insert(TeachingManager.AnswerSheetsByTeacher.ToList().IndexOf(item), new AnswerSheetDataViewModel(item, isVisible));
                    }
                    else
                    {
                        AnswerSheets.Insert(TeachingManager.AnswerSheetsByTeacher.ToList().IndexOf(item), new AnswerSheetDataViewModel(item, true));
                    }
                }
            }
        }

        /// <summary>
        /// Clears the local rows before the base class's own clearing.
        /// </summary>
        public override void Clear()
        {
            AnswerSheets.Clear();
            base.Clear();
        }
    }
}
