/*
 * Gathers in one object what an evaluation task needs: the answer sheet id, exam name and time
 * window, an image token and terminal image data, the subject details, and the teacher's and
 * student's comments and item results. The class has no constructor logic, so every list starts
 * null.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class EvaluationAssignment
    {
        #region Public Properties
        public string AnswerSheetId { get; set; }

        public string ExamName { get; set; }

        public string ImageToken { get; set; }

        public TeachingTerminalImageData TeachingTerminalDataInfo { get; set; }
        public List<AnswerDetail> AnswerDetails { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string TeacherComment { get; set; }

        public string StudentComment { get; set; }

        public List<EvaluationItem> TeacherEvaluations { get; set; }

        public List<EvaluationItem> StudentEvaluations { get; set; }
        #endregion
    }
}
