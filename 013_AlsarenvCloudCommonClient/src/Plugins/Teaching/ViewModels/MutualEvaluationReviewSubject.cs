/*
 * Builds the review tab for one subject from an AnswerDetail, with a MutualEvaluationReviewItem
 * for each score item the student has evaluated. The student's verdict comes from the matching
 * student evaluation. The teacher's verdict is filled only once teacher marking has ended; until
 * then it stays Pending. Score items with no student evaluation get no row.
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
    public class MutualEvaluationReviewSubject : ViewModel
    {
        private bool _isSubjectVisible;
        public string Id { get; set; }
        public int TargetTime { get; set; }
        public string Subject { get; set; }
        public ObservableCollection<MutualEvaluationReviewItem> Items { get; set; }

        public bool IsSubjectVisible
        {
            get { return _isSubjectVisible; }
            set
            {
                _isSubjectVisible = value;
                this.OnPropertyChanged(() => IsSubjectVisible);
            }
        }

        public MutualEvaluationReviewSubject(AnswerDetail detail, List<EvaluationItem> teacherEvaluations, List<EvaluationItem> studentEvaluations,
            bool isTeacherMarkingEnd)
        {
            Id = detail.SubjectId;
            Subject = detail.SubjectName;
            TargetTime = detail.TargetTime;
            Items = new ObservableCollection<MutualEvaluationReviewItem>();
            // Rows are added in ScroeItems order. Matching on both SubjectId and ItemId keeps an
            // evaluation of a same-numbered item in another subject from being picked up.
            foreach (var scItem in detail.ScroeItems)
            {
                QualifiedState teacherQualifiedState = QualifiedState.Pending;
                QualifiedState studentQualifiedState = QualifiedState.Pending;

                var studentEvaluation =
                    studentEvaluations.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                if (studentEvaluation != null)
                {
                    studentQualifiedState = studentEvaluation.IsQualified;
                    // Before teacher marking ends, the teacher state is left Pending even if a
                    // teacher evaluation exists.
                    if (isTeacherMarkingEnd)
                    {
                        var teacherEvaluation =
                            teacherEvaluations.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                        if (teacherEvaluation != null)
                        {
                            teacherQualifiedState = teacherEvaluation.IsQualified;
                        }
                    }

                    // The index passed is the item's place in ScroeItems, not in Items. If the
                    // first two items are skipped, the third row still shows ItemIndex 3.
                    var item = new MutualEvaluationReviewItem(detail.ScroeItems.IndexOf(scItem),
                        scItem.Name,
                        teacherQualifiedState,
                        studentQualifiedState,
                        isTeacherMarkingEnd);
                    Items.Add(item);
                }
            }
        }
    }
}
