/*
 * Lets a reviewer grade one answer sheet and submit a qualified or unqualified verdict for every
 * item. The constructor wraps each answer detail in an ExamSubjectViewModel and restores any
 * earlier teacher evaluation into the items. It also wires up a TeachingDisplayViewModel whose
 * ShowAnswer callback chooses which subject is visible. Submitting flattens all items into
 * EvaluationItems and refuses while any item is UnSet. It then asks for confirmation and sends the
 * items with the comment to the teaching manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class TeachingEditViewModel : ModalPageViewModel, ITeachingEditViewModel
    {
        #region Fields

        private readonly IUIManager _uiManager;

        private readonly ITeachingManager _teachingManager;

        private string _comment;

        private bool _isEditable;

        private TeachingDisplayViewModel _displayViewModel;

        #endregion

        #region Properties

        public AnswerSheet AnswerSheet { get; set; }

        /// <summary>
        /// Copied from the sheet; when true, OnChangeShow keeps every subject visible.
        /// </summary>
        public bool IsExercises { get; set; }

        public ObservableCollection<ExamSubjectViewModel> AnswerDetails { get; set; }

        public TeachingDisplayViewModel DisplayViewModel
        {
            get
            {
                return _displayViewModel;
            }
            set
            {
                if (_displayViewModel != value)
                {
                    _displayViewModel = value;
                    OnPropertyChanged(() => DisplayViewModel);
                }
            }
        }

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                if (_isEditable != value)
                {
                    _isEditable = value;
                    OnPropertyChanged(() => IsEditable);
                }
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
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged(() => Comment);
                }
            }
        }
        #endregion

        public TeachingEditViewModel(string imageToken, AnswerSheet answerSheet, bool isEditable = true)
        {
            AnswerSheet = answerSheet;
            IsExercises = answerSheet.IsExercises;
            Comment = answerSheet.TeacherEvaluator?.Comment;
            // Written to the field rather than the property, so construction raises no IsEditable
            // change.
            _isEditable = isEditable;

            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _teachingManager = AppManager.Instance.GetManager<ITeachingManager>();

            SubmitCommand = new ButtonCommand(OnExecuteSubmitCommand);

            AnswerDetails = new ObservableCollection<ExamSubjectViewModel>(answerSheet.AnswerDetails.Select(x => new ExamSubjectViewModel(x)));
            // Earlier verdicts are applied only when the sheet has a non-empty evaluation list;
            // otherwise items keep whatever state ExamSubjectViewModel gave them.
            if (answerSheet.TeacherEvaluator != null && answerSheet.TeacherEvaluator.EvaluationItems != null && answerSheet.TeacherEvaluator.EvaluationItems.Count > 0)
            {
                foreach (var answerDetail in AnswerDetails)
                {
                    foreach (var item in answerDetail.Items)
                    {
                        // Matches on both subject ID and item ID. If there are duplicates the
                        // first one wins, and an item with no match keeps its current state.
                        var qualifiedState = answerSheet.TeacherEvaluator.EvaluationItems.FirstOrDefault(i => i.SubjectId == answerDetail.Id && i.ItemId == item.Id)?.IsQualified;
                        if (qualifiedState != null)
                        {
                            // The verdict is stored as its integer value, which is the form the
                            // item view model holds.
                            item.IsQualified = (int)qualifiedState;
                        }
                    }
                }
            }
            _displayViewModel = new TeachingDisplayViewModel(imageToken, true);
            // The display calls back here to choose which subject is shown.
            _displayViewModel.ShowAnswer = OnChangeShow;
            _displayViewModel.InitAnswerDetails(answerSheet.AnswerDetails);
        }

        private void OnChangeShow(object sender, string subjectId)
        {
            foreach (var examSubject in AnswerDetails)
            {
                // For example, with subjects A and B and subjectId B, only B is shown. In exercise
                // mode both stay visible whatever the ID is.
                examSubject.IsSubjectVisible = examSubject.Id.Equals(subjectId) || IsExercises;
            }
        }

        protected override async void OnExecuteSubmitCommand(object o)
        {
            // Builds one EvaluationItem per item of every subject; for example, 2 subjects with 3
            // items each give 6 entries.
            var evaluationItems = new List<EvaluationItem>();
            foreach (var subject in AnswerDetails)
            {
                foreach (var item in subject.Items)
                {
                    evaluationItems.Add(new EvaluationItem()
                    {
                        SubjectId = subject.Id,
                        ItemId = item.Id,
                        IsQualified = (Protocol.Infrastructures.QualifiedState)item.IsQualified
                    });
                }
            }

            // Any item still UnSet blocks submission before the confirmation dialog appears.
            if (evaluationItems.FirstOrDefault(x => x.IsQualified == Protocol.Infrastructures.QualifiedState.UnSet) != null)
            {
                _uiManager.ShowHintMessage("UnCompletedItemHit");
                return;
            }

            if (_uiManager.ShowMessageBox("Prompt", "ConfirmSubmitTeachingExam", MessageBoxButtonEnum.OkCancel) == MessageBoxResult.Ok)
            {
                var result = await _teachingManager.CommitTeachingAssessment(AnswerSheet.Id, Comment, evaluationItems, true);

                // A null or empty reply means success. Any other text is shown to the user as the
                // hint, and the base submit handling is skipped.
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
