/*
 * Requests a page of answer sheets for one class, filtered by a keyword. It shares the ClassId tag
 * with AnswerSheetMessage and HandOutExamRequest.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// Unlike the assistant variant, only ClassId, paging and the keyword narrow this search.
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByClassIdRequest)]
    public class FindAnswerSheetsByClassIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }
        
        /// <summary>
        /// 分頁索引
        /// </summary>
        [MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        /// <summary>
        /// 分頁個數
        /// </summary>
        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// 搜索關鍵詞
        /// </summary>
        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to ConvertToMessage for this
        /// class.
        /// </summary>
        public static new FindAnswerSheetsByClassIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsByClassIdRequest>(message);
        }
    }
}
