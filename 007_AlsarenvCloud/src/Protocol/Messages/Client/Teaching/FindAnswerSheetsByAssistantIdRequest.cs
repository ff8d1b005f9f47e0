/*
 * Requests a page of answer sheets scoped by an assistant id. It also carries a class id and a
 * course id alongside the paging and keyword fields.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 根据助教Id分页查詢該助教管理的班級内的所有試卷
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByAssistantIdRequest)]
    public class FindAnswerSheetsByAssistantIdRequest : ClientRequestMessage
    {

        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// CourseId uses the same CourseId tag that HandOutExamRequest uses for the course an exam
        /// is handed out in.
        /// </summary>
        [MessageMember(TeachingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// 助教Id
        /// </summary>
        [MessageMember(TeachingTagId.AssistantId)]
        public string AssistantId { get; set; }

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
        /// Hides any inherited static Convert. On an instance built with new, the string fields are
        /// null and the paging ints are 0, so a sender must set each field it needs.
        /// </summary>
        public static new FindAnswerSheetsByAssistantIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindAnswerSheetsByAssistantIdRequest>(message);
        }
    }
}
