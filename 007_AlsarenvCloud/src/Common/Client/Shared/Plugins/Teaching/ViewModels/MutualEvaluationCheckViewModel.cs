/*
 * Backs a modal page on which a teacher checks a mutual-evaluation answer sheet. The constructor
 * wraps each answer detail in a subject view model and pre-fills each item's qualified state from
 * the teacher evaluator's stored items. It also builds a numbered list from the student
 * evaluators' non-blank comments. A display view model shows the sheet and calls back into
 * OnChangeShow to pick which subject is visible. Submitting gathers every item's state, stops with
 * a hint if any is still UnSet, and otherwise commits after an OK confirmation; an empty reply
 * from the teaching manager counts as success and closes the page through the base command.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class MutualEvaluationCheckViewModel : ModalPageViewModel, IMutualEvaluationCheckViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly ITeachingManager _teachingManager;
        private string _comment;
        private TeachingDisplayViewModel _displayViewModel;
        public AnswerSheet AnswerSheet { get; set; }
        public bool IsExercises { get; set; }
        public ObservableCollection<MutualEvaluationSubjectViewModel> AnswerDetails { get; set; }
        public ObservableCollection<EvaluationComment> StudentComments { get; set; }
        public TeachingDisplayViewModel DisplayViewModel
        {
            get
            {
                return _displayViewModel;
            }
            set
            {
                if (_displayViewModel == value) return;
                _displayViewModel = value;
                OnPropertyChanged(() => DisplayViewModel);
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment == value) return;
                _comment = value;
                OnPropertyChanged(() => Comment);
            }
        }


        public MutualEvaluationCheckViewModel(string imageToken, AnswerSheet answerSheet)
        {
            AnswerSheet = answerSheet;
            IsExercises = answerSheet.IsExercises;
            // The null-conditional leaves Comment null when there is no teacher evaluator; going
            // through the property raises a change notification even during construction.
            Comment = answerSheet.TeacherEvaluator?.Comment;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();
            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand);

            StudentComments = new ObservableCollection<EvaluationComment>();
            // One subject view model per answer detail, each given the teacher and student
            // evaluators so it can build its own items.
            AnswerDetails = new ObservableCollection<MutualEvaluationSubjectViewModel>(
                answerSheet.AnswerDetails.Select(x =>
                    new MutualEvaluationSubjectViewModel(x, answerSheet.TeacherEvaluator, answerSheet.StudentEvaluators)));

            //初始化分值
            if (answerSheet.TeacherEvaluator != null && answerSheet.TeacherEvaluator.EvaluationItems != null && answerSheet.TeacherEvaluator.EvaluationItems.Count > 0)
            {
                foreach (var answerDetail in AnswerDetails)
                {
                    foreach (var item in answerDetail.Items)
                    {
                        // A stored item matches only when both the subject id and the item id
                        // agree; if none matches, res is null and the item keeps the state the
                        // subject view model gave it. The enum value is cast to int because the
                        // item view model stores the state as an int.
                        var res= answerSheet.TeacherEvaluator.EvaluationItems.FirstOrDefault(i => i.SubjectId == answerDetail.Id && i.ItemId == item.Id)?.IsQualified;
                        if (res.HasValue)
                        {
                            item.IsQualified = (int)(res.Value);
                        }
                    }
                }
            }
            if (answerSheet.StudentEvaluators != null)
            {
                // index counts only students who left a comment, so labels stay consecutive: if
                // the first and third evaluators commented and the second did not, the labels use
                // 1 and 2.
                var index = 1;
                foreach (var student in answerSheet.StudentEvaluators)
                {
                    if (!string.IsNullOrWhiteSpace(student.Comment))
                    {
                        StudentComments.Add(new EvaluationComment(string.Format(TranslateHelper.Translate("StudentComment"), index), student.Comment));
                        index++;
                    }
                }
            }


            // Assigned to the field directly, so no DisplayViewModel change notification is raised
            // here.
            _displayViewModel = new TeachingDisplayViewModel(imageToken, true);
            // The display view model calls this back with a subject id when the shown subject
            // changes.
            _displayViewModel.ShowAnswer = OnChangeShow;
            _displayViewModel.InitAnswerDetails(answerSheet.AnswerDetails);
        }

        private void OnChangeShow(object sender, string subjectId)
        {
            foreach (var answerDetail in AnswerDetails)
            {
                // For exercises every subject stays visible whatever id is passed; otherwise only
                // the subject whose Id equals subjectId is shown.
                answerDetail.IsSubjectVisible = answerDetail.Id.Equals(subjectId) || IsExercises;
            }
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // One EvaluationItem per item of every subject, in display order, cast back from int
            // to QualifiedState.
            var evaluationItems = new global::System.Collections.Generic.List<EvaluationItem>();
            foreach (var subject in AnswerDetails)
            {
                foreach (var item in subject.Items)
                {
                    evaluationItems.Add(new EvaluationItem
                    {
                        SubjectId = subject.Id,
                        ItemId = item.Id,
                        IsQualified = (QualifiedState) item.IsQualified
                    });
                }
            }
            // A single UnSet item blocks submission before the confirmation box is shown, so
            // nothing is sent for a partly marked sheet.
            if (evaluationItems.FirstOrDefault(x => x.IsQualified == QualifiedState.UnSet) != null)
            {
                _uiManager.ShowHintMessage("UnCompletedItemHit");
                return;
            }

            var result = _uiManager.ShowMessageBox("Prompt", "ConfirmSubmitTeachingExam", MessageBoxButtonEnum.OkCancel);
            if (result == MessageBoxResult.Ok)
            {
                var uploadResult = await _teachingManager.CommitTeachingAssessment(AnswerSheet.Id, Comment, evaluationItems, true);
                // A null or empty string means the commit succeeded; any other string is shown to
                // the user as the hint text.
                if (string.IsNullOrEmpty(uploadResult))
                {
                    _uiManager.ShowHintMessage("SubmitSuccess");
                    base.OnExecuteSubmitCommand(o);
                }
                else
                {
                    _uiManager.ShowHintMessage(uploadResult);
                }
            }
        }
    }

    /// <summary>
    /// Pairs a display label with a comment text; the constructor above fills UserName with the
    /// numbered translated label rather than a student name.
    /// </summary>
    public class EvaluationComment
    {
        public string UserName { get; set; }
        public string Comment { get; set; }

        public EvaluationComment(string studentName, string comment)
        {
            UserName = studentName;
            Comment = comment;
        }
    }

}
