/*
 * Describes one scored subject inside an answer sheet: its id and name, an integer target time,
 * and a list of ScoreItemMessage entries, each bound by attribute to a TeachingTagId tag.
 * AnswerSheetMessage2 and EvaluationAssignmentMessage both carry lists of it, using AnswerDetails
 * as the list tag and AnswerDetailMessage as the item tag.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 答卷详情消息
    /// </summary>
    [MessageClass(TeachingTagId.AnswerDetailMessage)]
    public class AnswerDetailMessage : DictionaryMessage
    {
        /// <summary>
        /// 题目Id
        /// </summary>
        [MessageMember(TeachingTagId.SubjectId)]
        public string SubjectId { get; set; }

        /// <summary>
        /// 题目名称
        /// </summary>
        [MessageMember(TeachingTagId.SubjectName)]
        public string SubjectName { get; set; }

        /// <summary>
        /// 目标时间
        /// </summary>
        [MessageMember(TeachingTagId.TargetTime)]
        public int TargetTime { get; set; }

        /// <summary>
        /// 评分列表
        /// </summary>
        [MessageListMember(TeachingTagId.ScoreItems, TeachingTagId.ScoreItemMessage)]
        public List<ScoreItemMessage> ScoreItems { get; set; }


        /// <summary>
        /// Hides the base Convert with new, so callers get this concrete type back from the generic
        /// ConvertToMessage helper.
        /// </summary>
        public new static AnswerDetailMessage Convert(Message message)
        {
            return ConvertToMessage<AnswerDetailMessage>(message);
        }
    }
}
