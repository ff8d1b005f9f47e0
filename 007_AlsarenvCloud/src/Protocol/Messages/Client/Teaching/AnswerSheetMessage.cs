/*
 * Carries one student's answer sheet as a tagged dictionary message: MessageClass registers the
 * type under the AnswerSheetMessage tag, MessageMember binds each single value to its own
 * TeachingTagId, and MessageListMember binds each list with two tags, the first naming the list
 * and the second naming each element. The sheet nests other messages: student info,
 * AnswerDetailMessage entries and EvaluatorMessage entries. The EvaluatorMessage tag marks both
 * the single TeacherEvaluator and each item inside the EvaluationItems list, so keep the two in
 * step when changing either. FindAnswerSheetsResult lists these sheets under the same
 * AnswerSheetMessage tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 答題卡消息
    /// </summary>
    [MessageClass(TeachingTagId.AnswerSheetMessage)]
    public class AnswerSheetMessage : DictionaryMessage
    {
        /// <summary>
        /// 答題卡ID
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 學生信息
        /// </summary>
        [MessageMember(TeachingTagId.TeachingUserInfoMessage)]
        public TeachingUserInfoMessage StudentInfo { get; set; }

        /// <summary>
        /// 班級Id
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// 班級名稱
        /// </summary>
        [MessageMember(TeachingTagId.ClassName)]
        public string ClassName { get; set; }

        /// <summary>
        /// 課程名稱
        /// </summary>
        [MessageMember(TeachingTagId.CourseName)]
        public string CourseName { get; set; }

        /// <summary>
        /// 考試名稱
        /// </summary>
        [MessageMember(TeachingTagId.ExamName)]
        public string ExamName { get; set; }

        /// <summary>
        /// 考試開始時間
        /// </summary>
        [MessageMember(TeachingTagId.StartTime)]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 考試結束時間
        /// </summary>
        [MessageMember(TeachingTagId.EndTime)]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 交卷時的截屏Token
        /// </summary>
        [MessageMember(TeachingTagId.ImageToken)]
        public string ImageToken { get; set; }

        /// <summary>
        /// 答題详情
        /// </summary>
        [MessageListMember(TeachingTagId.AnswerDetails, TeachingTagId.AnswerDetailMessage)]
        public List<AnswerDetailMessage> AnswerDetails { get; set; }

        /// <summary>
        /// 得分
        /// </summary>
        [MessageMember(TeachingTagId.Score)]
        public int Score { get; set; }
        
        /// <summary>
        /// 是否已经提交
        /// </summary>
        [MessageMember(TeachingTagId.IsSubmitted)]
        public bool IsSubmitted { get; set; }

        /// <summary>
        /// 是否批改完毕
        /// </summary>
        [MessageMember(TeachingTagId.IsMarkingEnd)]
        public bool IsMarkingEnd { get; set; }

        /// <summary>
        /// 是否已向學生端派卷
        /// </summary>
        [MessageMember(TeachingTagId.IsDistributed)]
        public bool IsDistributed { get; set; }

        /// <summary>
        /// 是否該混合試卷類型為練習卷
        /// </summary>
        [MessageMember(TeachingTagId.IsExercises)]
        public bool IsExercises { get; set; }

        /// <summary>
        /// 老師Id
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        /// <summary>
        /// 助教Id
        /// </summary>
        [MessageMember(TeachingTagId.AssistantId)]
        public string AssistantId { get; set; }
        
        /// <summary>
        /// 收卷時間
        /// </summary>
        [MessageMember(TeachingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 老師評語
        /// </summary>
        [MessageMember(TeachingTagId.EvaluatorMessage)]
        public EvaluatorMessage TeacherEvaluator { get; set; }

        /// <summary>
        /// 學生互動評語
        /// </summary>
        [MessageListMember(TeachingTagId.EvaluationItems, TeachingTagId.EvaluatorMessage)]
        public List<EvaluatorMessage> StudentEvaluators { get; set; }

        /// <summary>
        /// Declared with new, so it hides any inherited static Convert. Static calls bind at
        /// compile time, so code that calls Convert through the DictionaryMessage type still gets
        /// the base version. On an instance built with new, StartTime, EndTime and CreateTime hold
        /// DateTime.MinValue, Score is 0 and the flags are false.
        /// </summary>
        public static new AnswerSheetMessage Convert(Message message)
        {
            // Passes the message to the generic helper with this class as the type argument. The
            // tags declared on the properties above are what tie each field to its value.
            return ConvertToMessage<AnswerSheetMessage>(message);
        }
    }
}
