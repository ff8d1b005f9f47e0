/*
 * Describes one distribution of an exam or after-class exercise to a class. It carries names,
 * start and end times, an ExamState, a submission summary string, the list of ExamSubjectMessage
 * entries and the mutual-evaluation flag. Each property is bound to a TeachingTagId tag by
 * attribute, and the class itself uses the DistributionMessage tag. By their comments,
 * DeleteDistributionRequest and FindAnswerSheetsByDistributionIdRequest carry the same kind of
 * distribution id as this Id.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 布置消息
    /// </summary>
    [MessageClass(TeachingTagId.DistributionMessage)]
    public class DistributionMessage2 : DictionaryMessage
    {
        /// <summary>
        /// 布置Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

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
        /// 是否课后练习
        /// </summary>
        [MessageMember(TeachingTagId.IsExercises)]
        public bool IsExercises { get; set; }

        /// <summary>
        /// 考试状态
        /// </summary>
        [MessageMember(TeachingTagId.State)]
        public ExamState State { get; set; }

        /// <summary>
        /// 提交信息：已提交/已批阅
        /// </summary>
        [MessageMember(TeachingTagId.SubmitedInfo)]
        public string SubmitedInfo { get; set; }


        /// <summary>
        /// 试题列表
        /// </summary>
        [MessageListMember(TeachingTagId.ExamSubjects, TeachingTagId.ExamSubjectMessage)]
        public List<ExamSubjectMessage> ExamSubjects { get; set; }

        /// <summary>
        /// 是否互评
        /// </summary>
        [MessageMember(TeachingTagId.IsMutualEvaluation)]
        public bool IsMutualEvaluation { set; get; }


        /// <summary>
        /// Hides the base Convert to return this type. The State member uses the general
        /// TeachingTagId.State tag, the same tag ApplyJoinClassResult uses for ApplyState, but each
        /// class reads it as a different enum type.
        /// </summary>
        public new static DistributionMessage2 Convert(Message message)
        {
            return ConvertToMessage<DistributionMessage2>(message);
        }
    }
}
