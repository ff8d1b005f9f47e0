/*
 * One evaluation row for display. The constructor turns the zero-based position into a one-based
 * ItemIndex, so position 0 shows as 1. It stores both qualified states as the integer values of
 * the QualifiedState enum.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{ 
    //每个评估项
    public class MutualEvaluationReviewItem
    {
        public bool IsTeacherMarkingEnd { get; set; }
        public int ItemIndex { get; set; }
        public string Name { get; set; }
        public int TeacherQualifiedState { get; set; }
        public int StudentQualifiedState { get; set; }

        public MutualEvaluationReviewItem(int index, string name, QualifiedState teacherQualifiedState,
            QualifiedState studentQualifiedState, bool isTeacherMarkingEnd)
        {
            IsTeacherMarkingEnd = isTeacherMarkingEnd;
            ItemIndex = index + 1;
            Name = name;
            TeacherQualifiedState = (int) teacherQualifiedState;
            StudentQualifiedState = (int) studentQualifiedState;
        }
    }
}
