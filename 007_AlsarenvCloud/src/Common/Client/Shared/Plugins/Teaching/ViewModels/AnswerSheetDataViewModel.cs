/*
 * Turns an AnswerSheet record into display values for one student's sheet, copying most fields and
 * formatting the exam name and score. The exam name gets a translated Exercises or Examination tag
 * in 【】 brackets. Exercises show a pass or fail word instead of a number. Each answer detail
 * becomes an AnswerDetailViewModel numbered by its position in the record's list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class AnswerSheetDataViewModel : ViewModel
    {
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

        public AnswerSheetDataViewModel(AnswerSheet record, bool isCanEdit = true)
        {
            Id = record.Id;
            StudentName = record.StudentName;
            ClassName = record.ClassName;
            CourseName = record.CourseName;
            ExamName = string.Format("【{0}】{1}",
                record.IsExercises ? TranslateHelper.Translate(nameof(Texts.Exercises)) : TranslateHelper.Translate(nameof(Texts.Examination)), 
                record.ExamName);
            StartTime = record.StartTime;
            EndTime = record.EndTime;
            // The cutoff is strict: an exercise score of 61 shows Qualified, while 60 shows
            // UnQualified. Examinations show the raw number, so 60 appears as "60".
            Score = record.IsExercises ? 
                (record.Score > 60 ? TranslateHelper.Translate(nameof(Texts.Qualified)) : TranslateHelper.Translate(nameof(Texts.UnQualified))) : record.Score.ToString();
            IsSubmitted = record.IsSubmitted;
            IsMarkingEnd = record.IsMarkingEnd;
            IsDistributed = record.IsDistributed;
            TeacherId = record.TeacherId;
            AssistantId = record.AssistantId;
            IsCanEdit = isCanEdit;
            CreateTime = record.CreateTime;
            // AnswerDetails stays null, not empty, when the record has no details, so readers must
            // check for null.
            if (record.AnswerDetails != null && record.AnswerDetails.Count > 0)
            {
                AnswerDetails = new ObservableCollection<AnswerDetailViewModel>(record.AnswerDetails.Select(r => new AnswerDetailViewModel(r, record.AnswerDetails.IndexOf(r))));
            }
        }
    }
}
