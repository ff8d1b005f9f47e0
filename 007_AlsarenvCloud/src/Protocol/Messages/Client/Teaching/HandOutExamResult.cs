/*
 * Returns a list of answer-sheet ids as plain strings, each tagged AnswerSheetId inside the
 * AnswerSheetIds list.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 发卷响应
    /// </summary>
    [MessageClass(TeachingTagId.HandOutExamResult)]
    public class HandOutExamResult : DictionaryMessage
    {
        /// <summary>
        /// 答题卡Id列表
        /// </summary>
        [MessageListMember(TeachingTagId.AnswerSheetIds, TeachingTagId.AnswerSheetId)]
        public List<string> AnswerSheetIds { get; set; }

        /// <summary>
        /// Hides any inherited static Convert. The same AnswerSheetId tag marks the single id in
        /// RevokeAnswerSheetRequest.
        /// </summary>
        public static new HandOutExamResult Convert(Message message)
        {
            return ConvertToMessage<HandOutExamResult>(message);
        }
    }
}
