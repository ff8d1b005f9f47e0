/*
 * Gathers what one evaluation of an answer sheet needs: the answer sheet id, exam name, an image
 * token, terminal data and the scored subject details. It also holds start and end times, a
 * teacher comment and a student comment, and separate teacher and student lists of
 * EvaluationItemMessage. Every member is paired with a TeachingTagId tag by attribute. The two
 * evaluation lists share the item tag EvaluationItemMessage and are kept apart only by their list
 * tags, TeacherEvaluations and StudentEvaluations.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 评价布置消息
    /// </summary>
    [MessageClass(TeachingTagId.EvaluationAssignmentMessage)]
    public class EvaluationAssignmentMessage : DictionaryMessage
    {
        /// <summary>
        /// 答卷Id
        /// </summary>
        [MessageMember(TeachingTagId.AnswerSheetId)]
        public string AnswerSheetId { get; set; }

        /// <summary>
        /// 考试名称
        /// </summary>
        [MessageMember(TeachingTagId.ExamName)]
        public string ExamName { get; set; }

        /// <summary>
        /// 答卷图片token
        /// </summary>
        [MessageMember(TeachingTagId.ImageToken)]
        public string ImageToken { get; set; }


        /// <summary>
        /// 终端信息
        /// </summary>
        [MessageMember(TeachingTagId.TeachingDataMessage)]
        public TeachingTerminalDataInfoMessage TeachingTerminalDataInfo { get; set; }

        /// <summary>
        /// 评分信息
        /// </summary>
        [MessageListMember(TeachingTagId.AnswerDetails, TeachingTagId.AnswerDetailMessage)]
        public List<AnswerDetailMessage> AnswerDetails { get; set; }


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
        /// 教师评论
        /// </summary>
        [MessageMember(TeachingTagId.TeacherComment)]
        public string TeacherComment { get; set; }

        /// <summary>
        /// 学生评论
        /// </summary>
        [MessageMember(TeachingTagId.StudentComment)]
        public string StudentComment { get; set; }

        /// <summary>
        /// 教师评价项列表
        /// </summary>
        [MessageListMember(TeachingTagId.TeacherEvaluations, TeachingTagId.EvaluationItemMessage)]
        public List<EvaluationItemMessage> TeacherEvaluations { get; set; }


        /// <summary>
        /// 学生评价项列表
        /// </summary>
        [MessageListMember(TeachingTagId.StudentEvaluations, TeachingTagId.EvaluationItemMessage)]
        public List<EvaluationItemMessage> StudentEvaluations { get; set; }

        /// <summary>
        /// Hides the base Convert to return this type. The TeachingTerminalDataInfo member is bound
        /// to TeachingTagId.TeachingDataMessage rather than to a tag named after its type, so a
        /// search by type name will not find the tag.
        /// </summary>
        public new static EvaluationAssignmentMessage Convert(Message message)
        {
            return ConvertToMessage<EvaluationAssignmentMessage>(message);
        }
    }
}
