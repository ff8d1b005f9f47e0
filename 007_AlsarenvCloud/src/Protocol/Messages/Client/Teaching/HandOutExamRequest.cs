/*
 * Hands out one exam paper to a class for a course over a start and end time, with flags for
 * exercise mode and mutual evaluation. The paper is named by the ExamId tag, not the Id tag that
 * DeleteExamRequest uses. HandOutExamResult, its counterpart by tag name, holds a list of
 * answer-sheet ids.
 */
using Alsaren.IUS.Common.Transfer;
using System;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 发卷请求
    /// </summary>
    [MessageClass(TeachingTagId.HandOutExamRequest)]
    public class HandOutExamRequest : ClientRequestMessage
    {
        /// <summary>
        /// 试卷Id
        /// </summary>
        [MessageMember(TeachingTagId.ExamId)]
        public string ExamId { get; set; }

        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// 课程Id
        /// </summary>
        [MessageMember(TeachingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [MessageMember(TeachingTagId.StartTime)]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [MessageMember(TeachingTagId.EndTime)]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 是否练习（客戶端手動輸入設置）
        /// </summary>
        [MessageMember(TeachingTagId.IsExercises)]
        public bool IsExercises { get; set; }

        /// <summary>
        /// 是否開啟互評
        /// </summary>
        [MessageMember(TeachingTagId.IsMutualEvaluation)]
        public bool IsMutualEvaluation { get; set; }

        /// <summary>
        /// Hides any inherited static Convert. On an instance built with new, StartTime and EndTime
        /// hold DateTime.MinValue, and IsExercises and IsMutualEvaluation are false.
        /// </summary>
        public static new HandOutExamRequest Convert(Message message)
        {
            return ConvertToMessage<HandOutExamRequest>(message);
        }
    }
}
