/*
 * Wraps an ExamPaper for display and editing and keeps TotalScore equal to the sum of every item
 * score across all subjects. Subjects are built through AddExamSubject, which subscribes to each
 * subject's ScoreValueChanged, so item edits bubble up and trigger a recount. The total is also
 * recomputed whenever a subject is added.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ExamPaperDataViewModel : ViewModel
    {
        private int _totalScore;

        #region property

        public string Id { get; set; }

        public string Name { get; set; }

        public string CreatorId { get; set; }

        public ObservableCollection<ExamSubjectViewModel> ExamSubjects { get; set; }

        public bool IsExercises { set; get; }

        public DateTime CreateTime { set; get; }

        public int TotalScore
        {
            get { return _totalScore; }
            set
            {
                if (_totalScore != value)
                {
                    _totalScore = value;
                    OnPropertyChanged(() => TotalScore);
                }
            }
        }
        #endregion

        public ExamPaperDataViewModel(ExamPaper record)
        {
            // With a null record every property stays default and ExamSubjects stays null;
            // CalculateTotalScore tolerates that, but AddExamSubject needs the collection.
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

                CalculateTotalScore();
            }

        }

        /// <summary>
        /// The index passed is the current count, so subjects are numbered 1, 2, … in the order
        /// they are added.
        /// </summary>
        public void AddExamSubject(ExamSubject examSubject)
        {
            var subViewModel = new ExamSubjectViewModel(examSubject, ExamSubjects.Count);
            subViewModel.ScoreValueChanged += OnScoreValueChanged;
            ExamSubjects.Add(subViewModel);
            CalculateTotalScore();
        }

        private void OnScoreValueChanged(object sender, EventArgs eventArgs)
        {
            CalculateTotalScore();
        }

        /// <summary>
        /// Recounts from scratch each time: subjects with items [10, 5] and [20] give 35. A null
        /// ExamSubjects gives 0.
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
