/*
 * Carries the same four members, under the same TeachingTagId tags, as
 * CommitTeachingAssessmentRequest: distribution id, account id, comment, and an
 * EvaluationItemMessage list under the Items tag. Only the class tag
 * CommitTeachingAssessmentRequest2 differs, so that tag alone decides which of the two message
 * kinds is meant.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 提交教学考评结果请求消息
    /// </summary>
    [MessageClass(TeachingTagId.CommitTeachingAssessmentRequest2)]
    public class CommitTeachingAssessmentRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// 布置Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 账号Id
        /// </summary>
        [MessageMember(TeachingTagId.AccountId)]
        public string AccountId { get; set; }

        /// <summary>
        /// 评语
        /// </summary>
        [MessageMember(TeachingTagId.Comment)]
        public string Comment { get; set; }

        /// <summary>
        /// 评估信息列表
        /// </summary>
        [MessageListMember(TeachingTagId.Items, TeachingTagId.EvaluationItemMessage)]
        public List<EvaluationItemMessage> EvaluationItems { get; set; }


        /// <summary>
        /// Hides the base Convert to return the second request type rather than the first.
        /// </summary>
        public new static CommitTeachingAssessmentRequest2 Convert(Message message)
        {
            return ConvertToMessage<CommitTeachingAssessmentRequest2>(message);
        }
    }
}
