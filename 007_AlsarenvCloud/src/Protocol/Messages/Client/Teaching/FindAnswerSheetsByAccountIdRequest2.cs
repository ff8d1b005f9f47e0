/*
 * Asks for a page of a teacher's answer sheets, filtered by keyword and by marking state. Convert
 * fills in a default state filter when the sender gives none.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 根据账户 Id 获取答卷列表请求消息(作业考评)
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByAccountIdRequest2)]
    public class FindAnswerSheetsByAccountIdRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// 教师Id
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { set; get; }

        /// <summary>
        /// 页码
        /// </summary>
        [MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { set; get; }

        /// <summary>
        /// 每页大小
        /// </summary>
        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { set; get; }

        
        /// <summary>
        /// 搜索关键字
        /// </summary>
        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { set; get; }

        /// <summary>
        /// 状态
        /// </summary>
        [MessageListMember(TeachingTagId.States, TeachingTagId.IsMarkingEnd)]
        public IReadOnlyList<bool> IsMarkingEnds { get; set; }


        /// <summary>
        /// Converts first. Then, only when conversion produced a message, it replaces a missing or
        /// empty IsMarkingEnds list with one holding both flag values.
        /// </summary>
        public new static FindAnswerSheetsByAccountIdRequest2 Convert(Message message)
        {
            var msg =  ConvertToMessage<FindAnswerSheetsByAccountIdRequest2>(message);
            // The check on msg comes first, so a null from the conversion is returned as null
            // rather than dereferenced. For example, a request sent with no States list ends up
            // with IsMarkingEnds of [true, false], which covers marked and unmarked sheets alike.
            if (msg != null && (msg.IsMarkingEnds == null || msg.IsMarkingEnds.Count == 0))
            {
                msg.IsMarkingEnds = new List<bool> { true, false };
            }

            return msg;
        }
    }
}
