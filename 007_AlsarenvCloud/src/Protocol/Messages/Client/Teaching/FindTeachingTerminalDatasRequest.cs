/*
 * Requests a page of teaching-terminal data for one student, filtered by the IsSubmitted flag and
 * a keyword. FindTeachingTerminalDatasResult carries the matching TeachingTerminalDataInfoMessage
 * items back under its TerminalDatas list.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 教學終端數據請求
    /// </summary>
    [MessageClass(TeachingTagId.FindTeachingTerminalDatasRequest)]
    public class FindTeachingTerminalDatasRequest : ClientRequestMessage
    {
        /// <summary>
        /// 學生Id
        /// </summary>
        [MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        /// <summary>
        /// 是否已提交
        /// </summary>
        [MessageMember(TeachingTagId.IsSubmitted)]
        public bool IsSubmitted { get; set; }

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
        /// Hides any inherited static Convert. IsSubmitted is a plain bool, so false is sent
        /// whenever it is not set, and there is no third value that means both states.
        /// </summary>
        public static new FindTeachingTerminalDatasRequest Convert(Message message)
        {
            return ConvertToMessage<FindTeachingTerminalDatasRequest>(message);
        }
    }
}
