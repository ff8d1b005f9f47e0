/*
 * Read-only detail of a distributed exercise record, with the same header fields and time range
 * format as the exam detail.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    public class ReviewExercisesDetaliViewModel : ModalPageViewModel, IReviewExercisesDetaliViewModel
    {
        public string Id { get; set; }

        public string ClassName { get; set; }

        public string QuestionaireName { get; set; }

        public string ExercisesTime { get; set; }

        public string PracticeRequirement { get; set; }


        public ReviewExercisesDetaliViewModel(DistributionRecord record)
        {
            Id = record.Id;
            ClassName = record.ClassName;
            QuestionaireName = record.QuestionaireName;
            ExercisesTime = record.StartTime.ToString("yyyy-MM-dd HH:mm") + " - " + record.EndTime.ToString("yyyy-MM-dd HH:mm");
            // PracticeRequirement is the Subject text of the first exam subject. It stays null
            // when ExamSubjects is null or empty.
            PracticeRequirement = record.ExamSubjects?.FirstOrDefault()?.Subject;
        }
    }
}
