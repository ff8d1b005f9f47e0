/*
 * Describes one question of an exam paper: its Id, its Subject text, and a list of
 * ExamSubjectItemMessage items tagged under Items. CreateExamRequest and ExamPaperMessage both
 * carry lists of these under the ExamSubjects list tag.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// 试卷的题目信息
    /// </summary>
    [MessageClass(TeachingTagId.ExamSubjectMessage)]
    public class ExamSubjectMessage : DictionaryMessage
    {
        /// <summary>
        /// 題目ID
        /// </summary>
        [MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }
        
        /// <summary>
        /// 題目名稱
        /// </summary>
        [MessageMember(TeachingTagId.Subject)]
        public string Subject { get; set; }

        /// <summary>
        /// 評分項
        /// </summary>
        [MessageListMember(TeachingTagId.Items, TeachingTagId.ExamSubjectItemMessage)]
        public List<ExamSubjectItemMessage> Items { get; set; }

        /// <summary>
        /// Typed Convert that hides any inherited one and returns what ConvertToMessage gives for
        /// this class.
        /// </summary>
        public static new ExamSubjectMessage Convert(Message message)
        {
            return ConvertToMessage<ExamSubjectMessage>(message);
        }
    }
}
