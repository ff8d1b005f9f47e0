/*
 * Presents read-only details of an exam distribution: class and questionnaire names, whether peer
 * evaluation applies, a formatted time range, and one view model per subject. It also shows a
 * total score summed from every item of every subject. Everything is computed once in the
 * constructor from the record.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    public class ReviewExamDetaliViewModel : ModalPageViewModel, IReviewExamDetaliViewModel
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
        /// 是否有互评。
        /// </summary>
        public bool IsMutualEvaluation { get; set; }

        /// <summary>
        /// 获取或设置考试时间。
        /// </summary>
        public string ExaminationTime { get; set; }

        /// <summary>
        /// Sum of all item scores across subjects; e.g. one subject with items scoring 10 and 20
        /// and another with 5 gives 35.
        /// </summary>
        public int TotalScore { get; set; }

        /// <summary>
        /// 获取或设置考试科目及要求。
        /// </summary>
        public List<ExamSubjectViewModel> ExamSubjects { get; set; }

        /// <summary>
        /// 初始化审核考试详情视图模型的新实例。
        /// </summary>
        /// <param name="record">分配记录</param>
        public ReviewExamDetaliViewModel(DistributionRecord record)
        {
            Id = record.Id;
            ClassName = record.ClassName;
            QuestionaireName = record.QuestionaireName;
            IsMutualEvaluation = record.IsMutualEvaluation;
            // Both ends use yyyy-MM-dd HH:mm joined by " - ", so seconds are dropped.
            ExaminationTime = $"{record.StartTime.ToString("yyyy-MM-dd HH:mm")} - {record.EndTime.ToString("yyyy-MM-dd HH:mm")}";
            ExamSubjects = new List<ExamSubjectViewModel>();
            TotalScore = 0;
            for (int i = 0; i < record.ExamSubjects.Count(); i++)
            {
                // Each subject view model also receives its zero-based position i.
                ExamSubjects.Add(new ExamSubjectViewModel(record.ExamSubjects[i], i));
                foreach (var item in record.ExamSubjects[i].Items)
                {
                    TotalScore += item.Score;
                }
            }
        }
    }
}
