/*
 * Asks for the students who have applied, on behalf of one teacher, narrowed by a keyword and
 * limited by a start index and a size.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 获取已申请的学生列表请求消息
    /// </summary>
    [MessageClass(TeachingTagId.FindAppliedStudentInfosRequest)]
    public class FindAppliedStudentInfosRequest : ClientRequestMessage
    {
        /// <summary>
        /// 教师Id
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { set; get; }

        /// <summary>
        /// 开始下标
        /// </summary>
        [MessageMember(TeachingTagId.StartIndex)]
        public int StartIndex { set; get; }

        /// <summary>
        /// 数据大小
        /// </summary>
        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { set; get; }

        /// <summary>
        /// 关键字
        /// </summary>
        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { set; get; }

        /// <summary>
        /// Hides the base Convert to return this type. This request pages by StartIndex, which its
        /// comment calls a start subscript, while FindAnswerSheetsByAccountIdRequest2 pages by
        /// PageIndex, a page number. Paging values therefore cannot be copied between the two
        /// unchanged.
        /// </summary>
        public new static FindAppliedStudentInfosRequest Convert(Message message)
        {
            return ConvertToMessage<FindAppliedStudentInfosRequest>(message);
        }
    }
}
