/*
 * Requests a page of answer sheets for one teacher, filtered by a keyword. It uses the same
 * PageIndex, PageSize and Keyword tags as the other Find requests.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// Although the name says account id, the only id field sent is TeacherId, under the TeacherId
    /// tag.
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByAccountIdRequest)]
    public class FindAnswerSheetsByAccountIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// 老師Id
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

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
        /// Hides any inherited static Convert and returns ConvertToMessage's result typed as this
        /// request.
        /// </summary>
        public static new FindAnswerSheetsByAccountIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsByAccountIdRequest>(message);
        }
    }
}
