/*
 * Turns one AnswerSheet record into a row for display, copying its fields once at construction;
 * nothing in the class updates them afterwards. The exam name gets a translated prefix for its
 * kind. For exercises the score becomes a pass/fail label. Each answer detail is wrapped together
 * with its position in the source list. All properties are plain auto-properties, so assigning
 * them later raises no change notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class AnswerSheetDataViewModel : ViewModel
    {
        #region Props
        public string Id { get; set; }
        public string StudentName { get; set; }
        public string ClassName { get; set; }
        public string CourseName { get; set; }
        public string ExamName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Score { get; set; }
        public bool IsSubmitted { get; set; }
        public bool IsMarkingEnd { get; set; }
        public bool IsDistributed { get; set; }
        public string TeacherId { get; set; }
        public string AssistantId { get; set; }
        public DateTime CreateTime { get; set; }
        public bool IsCanEdit { get; set; }
        public ObservableCollection<AnswerDetailViewModel> AnswerDetails { get; set; }
        #endregion

        #region Ctor
        public AnswerSheetDataViewModel(AnswerSheet record, bool isCanEdit = true)
        {
            Id = record.Id;
            StudentName = record.StudentName;
            ClassName = record.ClassName;
            CourseName = record.CourseName;
            // The bracketed prefix shows the kind: an exercise named Quiz 1 is shown as the
            // translated Exercises word in 【】 followed by Quiz 1.
            ExamName = $"【{(record.IsExercises ? TranslateHelper.Translate("Exercises") : TranslateHelper.Translate("Examination"))}】{record.ExamName}";
            StartTime = record.StartTime;
            EndTime = record.EndTime;
            // Exercises only show a pass/fail label. A score of 61 is Qualified, but exactly 60 is
            // UnQualified because the test is strictly greater than. Exams show the raw number
            // through ToString.
            Score = record.IsExercises ? (record.Score > 60 ? TranslateHelper.Translate("Qualified") : TranslateHelper.Translate("UnQualified")) : record.Score.ToString();
            IsSubmitted = record.IsSubmitted;
            IsMarkingEnd = record.IsMarkingEnd;
            IsDistributed = record.IsDistributed;
            TeacherId = record.TeacherId;
            AssistantId = record.AssistantId;
            IsCanEdit = isCanEdit;
            CreateTime = record.CreateTime;
            // If the record's detail list is null or empty, AnswerDetails stays null rather than
            // becoming an empty collection, so consumers must check for null.
            if (record.AnswerDetails != null && record.AnswerDetails.Count > 0)
            {
                AnswerDetails = new ObservableCollection<AnswerDetailViewModel>(record.AnswerDetails.Select(r =>
                {
                    // IndexOf gives each detail's zero-based position in the record's own list.
                    return new AnswerDetailViewModel(r, record.AnswerDetails.IndexOf(r));
                }));
            }
        }
        #endregion
    }
}
