/*
 * Returns answer sheets as a List of AnswerSheetMessage, each item tagged AnswerSheetMessage
 * inside the AnswerSheets list tag. Unlike FindAllExamPapersResult, it carries no total count.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 查询答题卡结果
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsResult)]
    public class FindAnswerSheetsResult : DictionaryMessage
    {
        /// <summary>
        /// 答题卡信息列表
        /// </summary>
        [MessageListMember(TeachingTagId.AnswerSheets, TeachingTagId.AnswerSheetMessage)]
        public List<AnswerSheetMessage> AnswerSheets { get; set; }
        
        /// <summary>
        /// Hides any inherited static Convert and returns ConvertToMessage's result for this type.
        /// </summary>
        public static new FindAnswerSheetsResult Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsResult>(message);
        }
    }
}
