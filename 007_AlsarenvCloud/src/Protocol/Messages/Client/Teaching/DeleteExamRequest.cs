/*
 * Names one exam paper to delete by its Id, sent as a client request under the DeleteExamRequest
 * tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 刪除試卷請求
    /// </summary>
    [MessageClass(TeachingTagId.DeleteExamRequest)]
    public class DeleteExamRequest : ClientRequestMessage
    {
        /// <summary>
        /// 試卷Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to ConvertToMessage for this
        /// type.
        /// </summary>
        public static new DeleteExamRequest Convert(Message message)
        {
            return ConvertToMessage<DeleteExamRequest>(message);
        }
    }
}
