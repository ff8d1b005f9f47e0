using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class MutualEvaluationReviewViewModel : ModalPageViewModel, Interfaces.IMutualEvaluationReviewViewModel
    {
        public bool IsTeacherMarkingEnd { get; set; }
        public ObservableCollection<MutualEvaluationReviewSubject> AnswerDetails { get; set; }
        public string TeacherComment { get; set; }
        public string StudentComment { get; set; }

        private TeachingDisplayViewModel _displayViewModel;
        public TeachingDisplayViewModel DisplayViewModel
        {
            get { return _displayViewModel; }
            set
            {
                if (_displayViewModel != value)
                {
                    _displayViewModel = value;
                    OnPropertyChanged(() => DisplayViewModel);
                }
            }
        }

        /// <summary>
        /// Builds one review row set per answered subject; teacher results are shown only when at
        /// least one teacher evaluation exists.
        /// </summary>
        public MutualEvaluationReviewViewModel(EvaluationAssignment data)
        {
            // A null or empty teacher list means teacher marking has not ended, so every teacher
            // state stays UnSet.
            IsTeacherMarkingEnd = data.TeacherEvaluations != null && data.TeacherEvaluations.Count > 0;
            TeacherComment = data.TeacherComment;
            StudentComment = data.StudentComment;
            AnswerDetails = new ObservableCollection<MutualEvaluationReviewSubject>(data.AnswerDetails.Select(x => new MutualEvaluationReviewSubject(x, data.TeacherEvaluations, data.StudentEvaluations, IsTeacherMarkingEnd)));

            // The display is built from the same answer details so that picking a subject there
            // can drive OnChangeShow.
            _displayViewModel = new TeachingDisplayViewModel(data.ImageToken, true);
            _displayViewModel.ShowAnswer = OnChangeShow;
            _displayViewModel.InitAnswerDetails(data.AnswerDetails);
        }

        /// <summary>
        /// Shows only the subject whose Id matches; all others are hidden, so an unknown id hides
        /// every subject.
        /// </summary>
        private void OnChangeShow(object sender, string subjectId)
        {
            foreach (var item in AnswerDetails)
            {
                item.IsSubjectVisible = item.Id.Equals(subjectId);
            }
        }
    }

#if false // second copy: part 013's MutualEvaluationReviewSubject and MutualEvaluationReviewItem is built
    public class MutualEvaluationReviewSubject : ViewModel
    {
        public string Id { get; set; }
        public int TargetTime { get; set; }
        public string Subject { get; set; }
        public ObservableCollection<MutualEvaluationReviewItem> Items { get; set; }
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

        /// <summary>
        /// Items appear in score-item order, but an item with no student evaluation is skipped, so
        /// Items can be shorter than ScroeItems.
        /// </summary>
        public MutualEvaluationReviewSubject(AnswerDetail detail, List<EvaluationItem> teacherEvaluations, List<EvaluationItem> studentEvaluations, bool isTeacherMarkingEnd)
        {
            Id = detail.SubjectId;
            Subject = detail.SubjectName;
            TargetTime = detail.TargetTime;
            Items = new ObservableCollection<MutualEvaluationReviewItem>();

            foreach (var scItem in detail.ScroeItems)
            {
                var teacherQualified = QualifiedState.UnSet;
                var studentQualified = QualifiedState.UnSet;
                // Only the first match on subject and item id is used; duplicates are ignored.
                var item = studentEvaluations.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                if (item == null) continue;
                studentQualified = item.IsQualified;

                // The teacher state is looked up only after marking has ended; a missing teacher
                // entry leaves it UnSet.
                if (isTeacherMarkingEnd)
                {
                    var subitem = teacherEvaluations.FirstOrDefault(x => x.SubjectId == detail.SubjectId && x.ItemId == scItem.ItemId);
                    if (subitem != null)
                    {
                        teacherQualified = subitem.IsQualified;
                    }
                }
                // IndexOf gives the position in ScroeItems, so skipped items leave gaps in the
                // numbering rather than renumbering.
                var reviewItem = new MutualEvaluationReviewItem(detail.ScroeItems.IndexOf(scItem), scItem.Name, teacherQualified, studentQualified, isTeacherMarkingEnd);
                Items.Add(reviewItem);
            }
        }
    }

    public class MutualEvaluationReviewItem
    {
        public bool IsTeacherMarkingEnd { get; set; }
        public int ItemIndex { get; set; }
        public string Name { get; set; }
        public int TeacherQualifiedState { get; set; }
        public int StudentQualifiedState { get; set; }
        public MutualEvaluationReviewItem(int index, string name, QualifiedState teacherQualifiedState, QualifiedState studentQualifiedState, bool isTeacherMarkingEnd)
        {
            IsTeacherMarkingEnd = isTeacherMarkingEnd;
            // Shown numbering is 1-based: index 0 becomes item 1.
            ItemIndex = index + 1;
            Name = name;
            // States are exposed as ints for binding, using the enum's underlying values.
            TeacherQualifiedState = (int)teacherQualifiedState;
            StudentQualifiedState = (int)studentQualifiedState;
        }
    }
#endif
}
