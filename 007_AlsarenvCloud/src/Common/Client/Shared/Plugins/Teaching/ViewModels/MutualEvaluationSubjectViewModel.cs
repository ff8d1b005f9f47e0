/*
 * Builds, for one answered subject, one row per score item that sums up how students judged that
 * item, with the teacher's judgement replacing it once the teacher has finished marking. Each row
 * records how many students found the item qualified or unqualified and an overall state.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class MutualEvaluationSubjectViewModel : ViewModel
    {
        private string _subject;
        public ButtonCommand AddItemCommand { get; set; }
        public string Id { get; set; }
        public int TargetTime { get; set; }
        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                OnPropertyChanged(() => Subject);
            }
        }
        public ObservableCollection<MutualEvaluationExamItemViewModel> Items { get; set; }
        private bool _isSubjectVisible;
        public bool IsSubjectVisible
        {
            get => _isSubjectVisible;
            set
            {
                _isSubjectVisible = value;
                OnPropertyChanged(() => IsSubjectVisible);
            }
        }

        public event EventHandler ScoreValueChanged;

        public MutualEvaluationSubjectViewModel(AnswerDetail detail, Evaluator teacherEvaluator, System.Collections.Generic.List<Evaluator> studentEvaluators)
        {
            Id = detail.SubjectId;
            Subject = detail.SubjectName;
            TargetTime = detail.TargetTime;
            Items = new ObservableCollection<MutualEvaluationExamItemViewModel>();

            // Rows follow the order of ScroeItems, and IndexOf gives each row its position in that
            // list.
            foreach (var scItem in detail.ScroeItems)
            {
                var qualifiedNum = 0;
                var unqualifiedNum = 0;
                var qualifiedAbility = 0.0;
                var unqualifiedAbility = 0.0;
                var qualifieState = QualifiedState.UnSet;
                // Each student's vote is weighted by that student's EvaluateAbility; an evaluator
                // with no entry for the item, or one left UnSet, counts in neither total.
                foreach (var evaluator in studentEvaluators)
                {
                    var item = evaluator.EvaluationItems.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                    if (item == null) continue;

                    if (item.IsQualified == QualifiedState.Qualified)
                    {
                        qualifiedNum++;
                        qualifiedAbility += evaluator.EvaluateAbility;
                    }
                    else if (item.IsQualified == QualifiedState.UnQualified)
                    {
                        unqualifiedNum++;
                        unqualifiedAbility += evaluator.EvaluateAbility;
                    }
                }

                // The weighted totals decide, not the counts: two students of ability 0.5 voting
                // qualified give 1.0, one student of ability 1.5 voting unqualified gives 1.5, so
                // the state is UnQualified although the counts are 2 to 1. A tie, including no
                // votes at all, also gives UnQualified.
                qualifieState = qualifiedAbility > unqualifiedAbility ? QualifiedState.Qualified : QualifiedState.UnQualified;
                // Once marking has ended, the teacher's entry for the item replaces the student
                // result; if the teacher has no entry for it, the student result stays.
                if (teacherEvaluator.IsMarkingEnd)
                {
                    var item = teacherEvaluator.EvaluationItems.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                    if (item != null)
                    {
                        qualifieState = item.IsQualified;
                    }
                }

                var viewModel = new MutualEvaluationExamItemViewModel(detail.ScroeItems.IndexOf(scItem), scItem.ItemId, scItem.Name, scItem.Score, qualifiedNum, unqualifiedNum, qualifieState);
                Items.Add(viewModel);
            }
        }
    }
}
