/*
 * Carries one student's answer sheet for an exam: student and class data, the exam's names and
 * times, scoring details, state flags, and the teacher and student evaluations. Each property is
 * paired with a TeachingTagId tag by attribute, and nested messages such as
 * TeachingUserInfoMessage, AnswerDetailMessage and EvaluatorMessage travel inside it. Its class
 * tag is TeachingTagId.AnswerSheetMessage. FindAnswerSheetsResult2 names that same tag as the item
 * tag of its AnswerSheets list, so the two stay linked through it.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 答卷消息
    /// </summary>
    [MessageClass(TeachingTagId.AnswerSheetMessage)]
    public class AnswerSheetMessage2 : DictionaryMessage
    {
        /// <summary>
        /// 答卷Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 学生信息
        /// </summary>
        [MessageMember(TeachingTagId.TeachingUserInfoMessage)]
        public TeachingUserInfoMessage StudentInfo { get; set; }

        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        [MessageMember(TeachingTagId.ClassName)]
        public string ClassName { get; set; }

        /// <summary>
        /// 课程名称
        /// </summary>
        [MessageMember(TeachingTagId.CourseName)]
        public string CourseName { get; set; }

        /// <summary> 
        /// 考试名称
        /// </summary>
        [MessageMember(TeachingTagId.ExamName)]
        public string ExamName { get; set; }

        /// <summary>
        /// 考试开始时间
        /// </summary>
        [MessageMember(TeachingTagId.StartTime)]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 考试结束时间
        /// </summary>
        [MessageMember(TeachingTagId.EndTime)]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 客观题图片token
        /// </summary>
        [MessageMember(TeachingTagId.ImageToken)]
        public string ImageToken { get; set; }

        /// <summary>
        /// 评分详情
        /// </summary>
        [MessageListMember(TeachingTagId.AnswerDetails, TeachingTagId.AnswerDetailMessage)]
        public List<AnswerDetailMessage> AnswerDetails { get; set; }

        /// <summary>
        /// 得分
        /// </summary>
        [MessageMember(TeachingTagId.Score)]
        public int Score { get; set; }

        /// <summary>
        /// 是否提交
        /// </summary>
        [MessageMember(TeachingTagId.IsSubmitted)]
        public bool IsSubmitted { get; set; }

        /// <summary>
        /// 是否批阅完成
        /// </summary>
        [MessageMember(TeachingTagId.IsMarkingEnd)]
        public bool IsMarkingEnd { get; set; }

        /// <summary>
        /// 是否已布置
        /// </summary>
        [MessageMember(TeachingTagId.IsDistributed)]
        public bool IsDistributed { get; set; }

        /// <summary>
        /// 是否是课后练习
        /// </summary>
        [MessageMember(TeachingTagId.IsExercises)]
        public bool IsExercises { get; set; }

        /// <summary>
        /// 教师Id
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }


        /// <summary>
        /// 助教Id
        /// </summary>
        [MessageMember(TeachingTagId.AssistantId)]
        public string AssistantId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(TeachingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 教师评分
        /// </summary>
        [MessageMember(TeachingTagId.EvaluatorMessage)]
        public EvaluatorMessage TeacherEvaluator { get; set; }

        /// <summary>
        /// 学生评分
        /// </summary>
        [MessageListMember(TeachingTagId.EvaluationItems, TeachingTagId.EvaluatorMessage)]
        public List<EvaluatorMessage> StudentEvaluators { get; set; }

        /// <summary>
        /// 是否互评
        /// </summary>
        [MessageMember(TeachingTagId.IsMutualEvaluation)]
        public bool IsMutualEvaluation { get; set; }


        /// <summary>
        /// Hides the base Convert with new, so a generic Message comes back typed as
        /// AnswerSheetMessage2. The EvaluatorMessage tag serves two members here: the single
        /// TeacherEvaluator, and the items of the StudentEvaluators list, whose list tag is
        /// EvaluationItems. Changing that tag therefore affects both members.
        /// </summary>
        public new static AnswerSheetMessage2 Convert(Message message)
        {
            // Passes this type as the generic argument, so the conversion targets
            // AnswerSheetMessage2 and the attributed members declared on it.
            return ConvertToMessage<AnswerSheetMessage2>(message);
        }
    }
}
