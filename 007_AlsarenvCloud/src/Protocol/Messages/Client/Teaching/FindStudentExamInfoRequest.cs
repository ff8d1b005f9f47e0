/*
 * Requests a page of exam information for one student within one class, narrowed by a keyword. It
 * uses the shared PageIndex and PageSize tags.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// The StudentId tag here is the same one that FindTeachingTerminalDatasRequest uses.
    /// </summary>
    [MessageClass(TeachingTagId.FindStudentExamInfoRequest)]
    public class FindStudentExamInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// 學生Id
        /// </summary>
        [MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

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
        /// Hides any inherited static Convert. On an instance built with new, StudentId and ClassId
        /// are null and the paging ints are 0.
        /// </summary>
        public static new FindStudentExamInfoRequest Convert(Message message)
        {
            return ConvertToMessage<FindStudentExamInfoRequest>(message);
        }
    }
}
