/*
 * Requests a page of exam papers filtered by creator id, the exercise flag and a keyword.
 * FindAllExamPapersResult is the paired internal result, holding the page and a total count.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// Internal, like its result type and ExamPaperMessage, so it can be used only inside this
    /// assembly.
    /// </summary>
    [MessageClass(TeachingTagId.FindAllExamPapersRequest)]
    internal class FindAllExamPapersRequest : ClientRequestMessage
    {

        /// <summary>
        /// 創建者（老師）Id
        /// </summary>
        [MessageMember(TeachingTagId.CreatorId)]
        public string CreatorId { get; set; }

        /// <summary>
        /// 是否是練習卷
        /// </summary>
        [MessageMember(TeachingTagId.IsExercises)]
        public bool IsExercises { get; set; }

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
        /// Hides any inherited static Convert. PageIndex and PageSize are plain ints that this
        /// class does not range-check, and both are 0 on an instance built with new.
        /// </summary>
        public static new FindAllExamPapersRequest Convert(Message message)
        {
            return ConvertToMessage<FindAllExamPapersRequest>(message);
        }
    }
}
