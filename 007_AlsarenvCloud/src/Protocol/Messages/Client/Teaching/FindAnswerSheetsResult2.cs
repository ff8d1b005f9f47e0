/*
 * Returns a list of AnswerSheetMessage2 items under the AnswerSheets list tag. Each item is tagged
 * TeachingTagId.AnswerSheetMessage, which is also the class tag of AnswerSheetMessage2.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 获取答卷列表结果消息
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsResult2)]
    public class FindAnswerSheetsResult2 : DictionaryMessage
    {
        /// <summary>
        /// 答卷列表
        /// </summary>
        [MessageListMember(TeachingTagId.AnswerSheets, TeachingTagId.AnswerSheetMessage)]
        public List<AnswerSheetMessage2> AnswerSheets { get; set; }

        /// <summary>
        /// Hides the base Convert to return this result type.
        /// </summary>
        public new static FindAnswerSheetsResult2 Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsResult2>(message);
        }
    }
}
