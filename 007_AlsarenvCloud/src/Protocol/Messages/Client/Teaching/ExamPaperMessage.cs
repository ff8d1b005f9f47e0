/*
 * Holds one stored exam paper: the same name, creator, exercise flag and subject list that
 * CreateExamRequest sends, plus its Id and creation time. The type is internal, so only code in
 * this assembly can use it. FindAllExamPapersResult lists these papers under the ExamPaperMessage
 * element tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 试卷记录表
    /// </summary>
    [MessageClass(TeachingTagId.ExamPaperMessage)]
    internal class ExamPaperMessage : DictionaryMessage
    {
        /// <summary>
        /// Id
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 名稱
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
        /// 试卷明细
        /// </summary>
        [MessageListMember(TeachingTagId.ExamSubjects, TeachingTagId.ExamSubjectMessage)]
        public List<ExamSubjectMessage> ExamSubjects { get; set; }
        
        /// <summary>
        /// 創建時間
        /// </summary>
        [MessageMember(TeachingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Hides any inherited static Convert, so callers get an ExamPaperMessage without a cast.
        /// </summary>
        public static new ExamPaperMessage Convert(Message message)
        {
            // Delegates to ConvertToMessage with this class as the type argument. CreateTime is
            // DateTime.MinValue on an instance built with new.
            return ConvertToMessage<ExamPaperMessage>(message);
        }
    }
}
