/*
 * Builds the read-only result page for a peer-evaluated answer sheet. Each answer detail becomes a
 * subject view model, and the teacher's per-item qualification marks are copied onto those items.
 * Non-blank student comments are collected under numbered labels, and a display view model is
 * prepared from the image token. The display view model calls back into OnChangeShow to decide
 * which subjects are shown.
 */
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// 互评结果显示页面视图模型。
    /// </summary>
    public class MutualEvaluationResultViewModel : ModalPageViewModel, IMutualEvaluationResultViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;

        /// <summary>
        /// 试卷数据。
        /// </summary>
        public AnswerSheet AnswerSheet { get; set; }

        /// <summary>
        /// 是否为练习。
        /// </summary>
        public bool IsExercises { get; set; }

        /// <summary>
        /// 答案详情列表。
        /// </summary>
        public ObservableCollection<MutualEvaluationSubjectViewModel> AnswerDetails { get; set; }

        /// <summary>
        /// 老师的评语。
        /// </summary>
        public string TeacherComment { get; set; }

        /// <summary>
        /// 同学的评语列表。
        /// </summary>
        public ObservableCollection<EvaluationComment> StudentComments { get; set; }

        TeachingDisplayViewModel _displayViewModel;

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
        /// 初始化互评结果显示页面视图模型的新实例。
        /// </summary>
        /// <param name="imageToken">图像数据访问令牌。</param>
        /// <param name="answerSheet">原始答卷数据。</param>
        public MutualEvaluationResultViewModel(string imageToken, AnswerSheet answerSheet)
        {
            AnswerSheet = answerSheet;
            IsExercises = answerSheet.IsExercises;
            // Null when the sheet has no teacher evaluator.
            TeacherComment = answerSheet.TeacherEvaluator?.Comment;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand);
            StudentComments = new ObservableCollection<EvaluationComment>();
            // Each subject view model receives the teacher and student evaluators along with its
            // own answer detail.
            AnswerDetails = new ObservableCollection<MutualEvaluationSubjectViewModel>(
                answerSheet.AnswerDetails.Select(
                    x => new MutualEvaluationSubjectViewModel(x, answerSheet.TeacherEvaluator, answerSheet.StudentEvaluators)));

            // The nested lookup runs only when the teacher has at least one evaluation item;
            // otherwise every item keeps the state it was built with.
            if (answerSheet.TeacherEvaluator != null && answerSheet.TeacherEvaluator.EvaluationItems != null && answerSheet.TeacherEvaluator.EvaluationItems.Count > 0)
            {
                foreach (var answerDetail in AnswerDetails)
                {
                    foreach (var item in answerDetail.Items)
                    {
                        // Matches on both subject id and item id; with no match the result is null
                        // and the item is left unchanged, and with several matches the first one
                        // wins.
                        var condition = answerSheet.TeacherEvaluator.EvaluationItems
                            .FirstOrDefault(i => i.SubjectId == answerDetail.Id && i.ItemId == item.Id)?.IsQualified;
                        if (condition != null)
                        {
                            item.IsQualified = (int)condition;
                        }
                    }
                }
            }

            if (answerSheet.StudentEvaluators != null)
            {
                // The label number counts only evaluators with a non-blank comment, so comments
                // "", "Good", "Late" get labels numbered 1 and 2; the translated StudentComment
                // text supplies the placeholder for the number.
                int i = 1;
                foreach (var evaluator in answerSheet.StudentEvaluators)
                {
                    if (!string.IsNullOrWhiteSpace(evaluator.Comment))
                    {
                        StudentComments.Add(new EvaluationComment(string.Format(IUS.Common.Utilities.TranslateHelper.Translate("StudentComment"), i), evaluator.Comment));
                        i++;
                    }
                }
            }

            // Assigned to the field rather than the property, so no change notification is raised
            // during construction.
            _displayViewModel = new TeachingDisplayViewModel(imageToken, true);

            // The callback is attached before InitAnswerDetails, so it is in place if that call
            // triggers it.
            _displayViewModel.ShowAnswer = OnChangeShow;
            _displayViewModel.InitAnswerDetails(answerSheet.AnswerDetails);
        }

        /// <summary>
        /// Shows only the subject whose Id equals subjectId; for exercises every subject is made
        /// visible regardless of the id.
        /// </summary>
        private void OnChangeShow(object sender, string subjectId)
        {
            //将当前类型的科目设为可见，练习时所有科目均可见
            foreach (var answerDetail in AnswerDetails)
            {
                answerDetail.IsSubjectVisible = answerDetail.Id.Equals(subjectId) || IsExercises;
            }
        }
    }
}
