/*
 * Drives the page where a student fills in a peer evaluation for one assigned answer sheet. Answer
 * details become subject view models whose items the student marks. A display view model shows the
 * image and reports which subject to show. Submission collects every item mark plus the free-text
 * comment and sends them through the teaching manager. It stops early on any unmarked item or a
 * declined confirmation.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 互评填写页面视图模型。
    /// </summary>
    public class MutualEvaluationViewModel : ModalPageViewModel, IMutualEvaluationViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;

        private string _comment;
        TeachingDisplayViewModel _displayViewModel;

        /// <summary>
        /// 答卷Id。
        /// </summary>
        public string AnswerSheetId { get; set; }

        /// <summary>
        /// 答案详情列表。
        /// </summary>
        public ObservableCollection<ExamSubjectViewModel> AnswerDetails { get; set; }

        /// <summary>
        /// 练习显示视图模型。
        /// </summary>
        public TeachingDisplayViewModel DisplayViewModel
        {
            set
            {
                if (_displayViewModel != value)
                {
                    _displayViewModel = value;
                    OnPropertyChanged(() => DisplayViewModel);
                }
            }
            get => _displayViewModel;
        }

        /// <summary>
        /// 评语。
        /// </summary>
        public string Comment
        {
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged(() => Comment);
                }
            }
            get => _comment;
        }

        /// <summary>
        /// 初始化互评填写页面视图模型的新实例。
        /// </summary>
        /// <param name="data">质控测评分配数据。</param>
        public MutualEvaluationViewModel(EvaluationAssignment data)
        {
            // Kept for the submit call, which identifies the sheet by this id.
            AnswerSheetId = data.AnswerSheetId;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand);

            AnswerDetails = new ObservableCollection<ExamSubjectViewModel>(data.AnswerDetails.Select(x => new ExamSubjectViewModel(x)));

            // Set on the field directly, then given the OnChangeShow callback before
            // InitAnswerDetails so the handler is in place if that call uses it.
            _displayViewModel = new TeachingDisplayViewModel(data.ImageToken, true);
            _displayViewModel.ShowAnswer = OnChangeShow;
            _displayViewModel.InitAnswerDetails(data.AnswerDetails);
        }

        /// <summary>
        /// Unlike the result page, visibility never depends on an exercise flag: exactly the
        /// subjects whose Id equals subjectId are shown.
        /// </summary>
        private void OnChangeShow(object sender, string subjectId)
        {
            //只将当前类型的科目设为可见，其余科目隐藏
            foreach (var answerDetail in AnswerDetails)
            {
                answerDetail.IsSubjectVisible = answerDetail.Id.Equals(subjectId);
            }
        }

        /// <summary>
        /// 执行提交命令。
        /// </summary>
        /// <param name="o">命令参数。</param>
        protected override async void OnExecuteSubmitCommand(object o)
        {
            // Flattens every item of every subject into one list, pairing each item's id with its
            // subject id and casting its integer mark to QualifiedState.
            List<EvaluationItem> evaluationItems = new List<EvaluationItem>();
            foreach (var subject in AnswerDetails)
            {
                foreach (var item in subject.Items)
                {
                    evaluationItems.Add(new EvaluationItem()
                    {
                        SubjectId = subject.Id,
                        ItemId = item.Id,
                        IsQualified = (QualifiedState)item.IsQualified
                    });
                }
            }

            // A single unset item blocks submission with a hint; with no subjects at all the list
            // is empty and the flow goes straight to confirmation.
            if (evaluationItems.FirstOrDefault(x => x.IsQualified == QualifiedState.UnSet) != null)
            {
                _uiManager.ShowHintMessage("UnCompletedItemHit");
                return;
            }

            // Only an Ok answer proceeds; Cancel leaves the page open with its current marks.
            if (_uiManager.ShowMessageBox("Prompt", "ConfirmSubmitTeachingExam", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
            {
                var result = await _teachingManager.CommitTeachingAssessment(AnswerSheetId, Comment, evaluationItems, false);
                // A null or empty result means success and lets the base class finish the submit;
                // any other string is shown to the user as the hint text.
                if (string.IsNullOrEmpty(result))
                {
                    _uiManager.ShowHintMessage("SubmitSuccess");
                    base.OnExecuteSubmitCommand(o);
                }
                else
                {
                    _uiManager.ShowHintMessage(result);
                }
            }
        }
    }
}
