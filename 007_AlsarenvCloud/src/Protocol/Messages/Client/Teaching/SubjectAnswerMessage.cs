/*
 * Pairs a question's SubjectId with an integer TargetTime. HandAnswerRequest carries a list of
 * these under the Answers tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 学生答题消息
    /// </summary>
    [MessageClass(TeachingTagId.SubjectAnswerMessage)]
    public class SubjectAnswerMessage : DictionaryMessage
    {
        /// <summary>
        /// 题目Id
        /// </summary>
        [MessageMember(TeachingTagId.SubjectId)]
        public string SubjectId { get; set; }

        /// <summary>
        /// 实际答题时间
        /// </summary>
        [MessageMember(TeachingTagId.TargetTime)]
        public int TargetTime { get; set; }
        
        /// <summary>
        /// Hides any inherited static Convert. TargetTime is 0 on an instance built with new, and
        /// this class does not fix its unit.
        /// </summary>
        public static new SubjectAnswerMessage Convert(Message message)
        {
            return ConvertToMessage<SubjectAnswerMessage>(message);
        }
    }
}
