/*
 * Names one answer sheet to withdraw by its id, sent under the AnswerSheetId tag rather than the
 * generic Id tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 撤收答题卡请求
    /// </summary>
    [MessageClass(TeachingTagId.RevokeAnswerSheetRequest)]
    public class RevokeAnswerSheetRequest : ClientRequestMessage
    {
        /// <summary>
        /// 答题卡Id
        /// </summary>
        [MessageMember(TeachingTagId.AnswerSheetId)]
        public string AnswerSheetId { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to ConvertToMessage.
        /// </summary>
        public static new RevokeAnswerSheetRequest Convert(Message message)
        {
            return ConvertToMessage<RevokeAnswerSheetRequest>(message);
        }
    }
}
