/*
 * Read-only detail of a distributed exam record. It copies the header fields and joins the start
 * and end times as two yyyy-MM-dd HH:mm stamps separated by a dash. It wraps each exam subject
 * with its position and adds up a total score.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ReviewExamDetaliViewModel : ModalPageViewModel, IReviewExamDetaliViewModel
    {
        public string Id { get; set; }

        public string ClassName { get; set; }

        public string QuestionaireName { get; set; }

        public bool IsMutualEvaluation { get; set; }

        public string ExaminationTime { get; set; }

        public int TotalScore { get; set; }

        public List<ExamSubjectViewModel> ExamSubjects { get; set; }


        public ReviewExamDetaliViewModel(DistributionRecord record)
        {
            Id = record.Id;
            ClassName = record.ClassName;
            QuestionaireName = record.QuestionaireName;
            IsMutualEvaluation = record.IsMutualEvaluation;
            ExaminationTime = record.StartTime.ToString("yyyy-MM-dd HH:mm") + " - " + record.EndTime.ToString("yyyy-MM-dd HH:mm");
            ExamSubjects = new List<ExamSubjectViewModel>();
            TotalScore = 0;
            // Each subject gets its zero-based position i. TotalScore sums every item score of
            // every subject, so items of 10 and 20 in one subject and 30 in another give 60.
            for (int i = 0; i < record.ExamSubjects.Count(); i++)
            {
                ExamSubjects.Add(new ExamSubjectViewModel(record.ExamSubjects[i], i));
                foreach(var item in record.ExamSubjects[i].Items)
                {
                    TotalScore += item.Score;
                }
               
            }
        }
    }
}
