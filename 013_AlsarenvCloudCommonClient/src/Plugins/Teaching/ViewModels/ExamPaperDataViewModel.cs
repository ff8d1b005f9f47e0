/*
 * View model of one exam paper built from an ExamPaper record, with each subject wrapped as an
 * ExamSubjectViewModel. TotalScore is kept equal to the sum of every item score in every subject.
 * Adding a subject, or a ScoreValueChanged passed up from any subject, triggers a full recount.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    using IUS.Common.Client.ViewModels;

    /// <summary>
    /// 试卷模型
    /// </summary>
    public class ExamPaperDataViewModel : ViewModel
    {
        private int _totalScore;

        /// <summary>
        /// 试卷Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 试卷名字
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 创建人Id
        /// </summary>
        public string CreatorId { get; set; }

        /// <summary>
        /// 考题集合
        /// </summary>
        public ObservableCollection<ExamSubjectViewModel> ExamSubjects { get; set; }

        /// <summary>
        /// 是否为练习模式(练习或考试)
        /// </summary>
        public bool IsExercises { get; set; }

        /// <summary>
        /// 试卷创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        public int TotalScore
        {
            get => _totalScore;
            set
            {
                if (_totalScore != value)
                {
                    _totalScore = value;
                    OnPropertyChanged(() => TotalScore);
                }
            }
        }
        public ExamPaperDataViewModel(ExamPaper record)
        {
            // A null record leaves every property at its default, including a null ExamSubjects,
            // which AddExamSubject needs to exist.
            if (record != null)
            {
                Id = record.Id;
                Name = record.Name;
                CreatorId = record.CreatorId;
                IsExercises = record.IsExercises;
                CreateTime = record.CreateTime;

                ExamSubjects = new ObservableCollection<ExamSubjectViewModel>();
                foreach (var examSubject in record.ExamSubjects)
                {
                    AddExamSubject(examSubject);
                }
                // Recounts once more so an empty subject list still sets the total, here to 0.
                CalculateTotalScore();
            }
        }

        public void AddExamSubject(ExamSubject examSubject)
        {
            // The current count sets the new subject's position: with two subjects present it
            // becomes number 3.
            var subject = new ExamSubjectViewModel(examSubject, ExamSubjects.Count);
            // The subscription lets item edits inside the subject reach CalculateTotalScore.
            subject.ScoreValueChanged += OnScoreValueChanged;

            ExamSubjects.Add(subject);
            CalculateTotalScore();
        }

        private void OnScoreValueChanged(object sender, EventArgs eventArgs)
        {
            CalculateTotalScore();
        }

        /// <summary>
        /// Sums everything again rather than adjusting: subjects with items 10 and 10 and with item
        /// 5 total 25. TotalScore notifies only when the sum changes.
        /// </summary>
        private void CalculateTotalScore()
        {
            int totalScore = 0;
            if (ExamSubjects != null)
            {
                foreach (var examSubject in ExamSubjects)
                {
                    foreach (var item in examSubject.Items)
                    {
                        totalScore += item.Score;
                    }
                }
            }

            TotalScore = totalScore;
        }
    }
}
