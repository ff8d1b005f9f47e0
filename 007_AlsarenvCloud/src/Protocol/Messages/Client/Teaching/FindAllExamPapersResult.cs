/*
 * Returns a page of ExamPaperMessage records, each tagged ExamPaperMessage inside the ExamPapers
 * list, together with a TotalCount.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// ExamPapers is typed as IReadOnlyList, so holders of this object cannot add or remove items
    /// through this property.
    /// </summary>
    [MessageClass(TeachingTagId.FindAllExamPapersResult)]
    internal class FindAllExamPapersResult : DictionaryMessage
    {
        /// <summary>
        /// 試卷記錄
        /// </summary>
        [MessageListMember(TeachingTagId.ExamPapers, TeachingTagId.ExamPaperMessage)]
        public IReadOnlyList<ExamPaperMessage> ExamPapers { get; set; }

        /// <summary>
        /// 總條數
        /// </summary>
        [MessageMember(TeachingTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to ConvertToMessage.
        /// </summary>
        public static new FindAllExamPapersResult Convert(Message message)
        {
            return ConvertToMessage<FindAllExamPapersResult>(message);
        }
    }
}
