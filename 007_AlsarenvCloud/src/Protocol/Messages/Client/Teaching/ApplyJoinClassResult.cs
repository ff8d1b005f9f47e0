/*
 * Replies to a join-class request with a single ApplyState value, read from the
 * TeachingTagId.State tag. Unlike the request, it derives from DictionaryMessage rather than
 * ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 申请加入班级
    /// </summary>
    [MessageClass(TeachingTagId.ApplyJoinClassResult)]
    public class ApplyJoinClassResult : DictionaryMessage
    {
       
        /// <summary>
        /// 班级申请状态
        /// </summary>
        [MessageMember(TeachingTagId.State)]
        public ApplyState ApplyState { set; get; }

        /// <summary>
        /// Hides the base Convert to return this reply type.
        /// </summary>
        public new static ApplyJoinClassResult Convert(Message message)
        {
            return ConvertToMessage<ApplyJoinClassResult>(message);
        }
    }
}
