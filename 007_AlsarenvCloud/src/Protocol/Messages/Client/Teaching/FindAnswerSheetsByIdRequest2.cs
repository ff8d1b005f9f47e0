/*
 * Asks for one answer sheet by its id, sent under TeachingTagId.Id, the same tag
 * AnswerSheetMessage2 uses for its own Id.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 获取答卷请求消息
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByIdRequest2)]
    public class FindAnswerSheetsByIdRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// 答卷Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Hides the base Convert to return this request type.
        /// </summary>
        public new static FindAnswerSheetsByIdRequest2 Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsByIdRequest2>(message);
        }
    }
}
