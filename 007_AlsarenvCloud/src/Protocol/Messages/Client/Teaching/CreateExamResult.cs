/*
 * Holds a single exam paper Id under the CreateExamPaperResult tag, the counterpart by tag name of
 * CreateExamRequest.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 創建試卷結果
    /// </summary>
    [MessageClass(TeachingTagId.CreateExamPaperResult)]
    public class CreateExamResult : DictionaryMessage
    {
        /// <summary>
        /// 試卷Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Hides any inherited static Convert and hands the message to ConvertToMessage typed as
        /// this class.
        /// </summary>
        public static new CreateExamResult Convert(Message message)
        {
            return ConvertToMessage<CreateExamResult>(message);
        }
    }
}
