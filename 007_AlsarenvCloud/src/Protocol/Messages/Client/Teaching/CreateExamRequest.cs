/*
 * Asks for a new exam paper with a name, the creating teacher's id, an exercise flag and a list of
 * ExamSubjectMessage questions under the ExamSubjects tag.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// The wire tag is CreateExamPaperRequest, even though the class name leaves out the word
    /// Paper.
    /// </summary>
    [MessageClass(TeachingTagId.CreateExamPaperRequest)]
    public class CreateExamRequest : ClientRequestMessage
    {
        /// <summary>
        /// 試卷名稱
        /// </summary>
        [MessageMember(TeachingTagId.Name)]
        public string Name { get; set; }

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
        /// 試卷明細
        /// </summary>
        [MessageListMember(TeachingTagId.ExamSubjects, TeachingTagId.ExamSubjectMessage)]
        public List<ExamSubjectMessage> ExamSubjects { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and delegates to
        /// ConvertToMessage&lt;CreateExamRequest&gt;.
        /// </summary>
        public static new CreateExamRequest Convert(Message message)
        {
            return ConvertToMessage<CreateExamRequest>(message);
        }
    }
}
