using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    /// <summary>
    /// Evaluation view of one answer sheet; the lists are not created here and can be null until
    /// assigned.
    /// </summary>
    public class EvaluationAssignment
    {
        /// <summary>
        /// Id of the answer sheet this evaluation belongs to.
        /// </summary>
        public string AnswerSheetId { get; set; }

        /// <summary>
        /// 试卷名
        /// </summary>
        public string ExamName { get; set; }

        /// <summary>
        /// 影像备份的Token
        /// </summary>
        public string ImageToken { get; set; }

        /// <summary>
        /// 影像备份的数据信息
        /// </summary>
        public TeachingTerminalImageData TeachingTerminalDataInfo {get;set;}

        /// <summary>
        /// 明细测验
        /// </summary>
        public List<AnswerDetail> AnswerDetails { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 考官批注
        /// </summary>
        public string TeacherComment { get; set; }

        /// <summary>
        /// 学生批注
        /// </summary>
        public string StudentComment { get; set; }

        /// <summary>
        /// 考官评估
        /// </summary>
        public List<EvaluationItem> TeacherEvaluations { get; set; }

        /// <summary>
        /// 学生评估
        /// </summary>
        public List<EvaluationItem> StudentEvaluations { get; set; }
    }
}
