/*
 * Holds one evaluator's verdict: the evaluator id, a score, whether marking is finished, a
 * comment, and the evaluation items. AnswerSheetMessage2 embeds it once for the teacher and as a
 * list for the students.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 评价者消息
    /// </summary>
    [MessageClass(TeachingTagId.EvaluatorMessage)]
    public class EvaluatorMessage : DictionaryMessage
    {
        /// <summary>
        /// 评价者Id
        /// </summary>
        [MessageMember(TeachingTagId.EvaluatorId)]
        public string EvaluatorId { get; set; }

        /// <summary>
        /// 评分
        /// </summary>
        [MessageMember(TeachingTagId.EvaluateAbility)]
        public double EvaluateAbility { get; set; }

        /// <summary>
        /// 是否批阅完成
        /// </summary>
        [MessageMember(TeachingTagId.IsMarkingEnd)]
        public bool IsMarkingEnd { get; set; }

        /// <summary>
        /// 评论
        /// </summary>
        [MessageMember(TeachingTagId.Comment)]
        public string Comment { get; set; }
        
        /// <summary>
        /// 评价项列表
        /// </summary>
        [MessageListMember(TeachingTagId.EvaluationItems, TeachingTagId.EvaluationItemMessage)]
        public List<EvaluationItemMessage> EvaluationItems { get; set; }



        /// <summary>
        /// Hides the base Convert to return this type. EvaluateAbility is a double, unlike the int
        /// Score on AnswerSheetMessage2, so fractional scores are carried here.
        /// </summary>
        public new static EvaluatorMessage Convert(Message message)
        {
            return ConvertToMessage<EvaluatorMessage>(message);
        }
    }
}
