/*
 * Presents read-only details of an exercise distribution, copying identity and names from the
 * record and formatting its time range once at construction.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using System.Linq;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ReviewExercisesDetaliViewModel : ModalPageViewModel, IReviewExercisesDetaliViewModel
    {
        /// <summary>
        /// 获取或设置ID。
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 获取或设置班级名称。
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 获取或设置问卷名称。
        /// </summary>
        public string QuestionaireName { get; set; }

        /// <summary>
        /// 练习时间
        /// </summary>
        public string ExercisesTime { get; set; }

        /// <summary>
        /// 练习要求
        /// </summary>
        public string PracticeRequirement { get; set; }
       
        /// <summary>
        /// PracticeRequirement takes only the Subject text of the first exam subject; it is null
        /// when ExamSubjects is null or empty.
        /// </summary>
        public ReviewExercisesDetaliViewModel(DistributionRecord record)
        {
            Id = record.Id;
            ClassName = record.ClassName;
            QuestionaireName = record.QuestionaireName;
            ExercisesTime = $"{record.StartTime.ToString("yyyy-MM-dd HH:mm")} - {record.EndTime.ToString("yyyy-MM-dd HH:mm")}";
            PracticeRequirement = record.ExamSubjects?.FirstOrDefault()?.Subject;
        }

    }
}
