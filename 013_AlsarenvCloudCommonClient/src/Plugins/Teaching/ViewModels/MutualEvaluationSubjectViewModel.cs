/*
 * Builds one subject tab for the peer-evaluation view by tallying how the students judged each
 * score item. Each student's vote is weighted by their EvaluateAbility. An item counts as
 * Qualified only if the weighted Qualified total beats the NonQualified total. Once the teacher
 * evaluator has finished marking, a matching teacher verdict replaces the vote result. Each score
 * item gets one MutualEvaluationExamItemViewModel, in ScroeItems order.
 */
using System;
using System.Collections.Generic;
using System.Linq; using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    //这个ViewModel是一个科目就是一个标签，里面的Items里面是考试内容
    public class MutualEvaluationSubjectViewModel : ViewModel
    {
        private string _subject;
        private bool _isSubjectVisible;
        public event EventHandler ScoreValueChanged;
        public ButtonCommand AddItemCommand { get; set; }

        public string Id { get; set; }
        public int TargetTime { get; set; }

        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                this.OnPropertyChanged(() => Subject);
            }
        }

        public ObservableCollection<MutualEvaluationExamItemViewModel> Items { get; set; }

        public bool IsSubjectVisible
        {
            get { return _isSubjectVisible; }
            set
            {
                _isSubjectVisible = value;
                this.OnPropertyChanged(() => IsSubjectVisible);
            }
        }

        public MutualEvaluationSubjectViewModel(AnswerDetail detail, Evaluator teacherEvaluator, List<Evaluator> studentEvaluators)
        {
            Id = detail.SubjectId;
            Subject = detail.SubjectName;
            TargetTime = detail.TargetTime;
            Items = new ObservableCollection<MutualEvaluationExamItemViewModel>();
            foreach (var scItem in detail.ScroeItems)
            {
                // The plain counts of qualified and non-qualified votes go to the item, while the
                // weighted sums decide its state. A vote in any other state, such as Pending, adds
                // to neither.
                int totValue = 0;
                int invalidValue = 0;
                double totAblilityValue = 0;
                double invalidAblilityValue = 0;
                foreach (var student in studentEvaluators)
                {
                    var evaluationItem =
                        student.EvaluationItems.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);

                    // A student with no evaluation for this item affects none of the four totals.
                    if (evaluationItem != null)
                    {
                        if (evaluationItem.IsQualified == QualifiedState.Qualified)
                        {
                            ++totValue;
                            totAblilityValue += student.EvaluateAbility;
                        }
                        else if (evaluationItem.IsQualified == QualifiedState.NonQualified)
                        {
                            ++invalidValue;
                            invalidAblilityValue += student.EvaluateAbility;
                        }

                    }

                }

                // The comparison is strict, so a tie yields NonQualified, including no votes at
                // all (0 against 0). For example, abilities 0.5 and 0.3 voting Qualified (0.8)
                // against 0.4 voting NonQualified gives Qualified.
                QualifiedState state = totAblilityValue > invalidAblilityValue ? QualifiedState.Qualified : QualifiedState.NonQualified;

                // If marking has ended but the teacher has no evaluation for this item, the
                // weighted vote result stands.
                if (teacherEvaluator.IsMarkingEnd)
                {
                    var teacherEvaluation =
                        teacherEvaluator.EvaluationItems.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                    if (teacherEvaluation != null)
                    {
                        state = teacherEvaluation.IsQualified;
                    }
                }

                var item = new MutualEvaluationExamItemViewModel(detail.ScroeItems.IndexOf(scItem),
                    scItem.ItemId,
                    scItem.Name,
                    scItem.Score,
                    totValue,
                    invalidValue,
                    state);
                Items.Add(item);
            }
        }
    }
}
