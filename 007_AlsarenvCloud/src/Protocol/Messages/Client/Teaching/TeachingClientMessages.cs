/*
 * Defines the teaching request, reply and item messages as property bags whose class and members
 * are bound to TeachingTagId tags by attributes. Requests derive from ClientRequestMessage, and
 * replies and items derive from DictionaryMessage. Every type has a static Convert that hands a
 * generic Message to DictionaryMessage.ConvertToMessage for that exact type, so the caller must
 * already know which message it holds. Reply lists name an item tag that equals the item type's
 * own class tag, as FindShareBestCasesResult does with ShareBestCaseMessage, and that is how
 * nested entries line up with their types. No type keeps any state beyond its properties.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching
{
    /// <summary>
    /// find answer sheets by account id request4.
    /// </summary>
    [MessageClass(TeachingTagId.FindAnswerSheetsByAccountIdRequest4)]
    public class FindAnswerSheetsByAccountIdRequest4 : ClientRequestMessage
    {
        /// <summary>
        /// TeacherId, PageIndex, PageSize, ClassIds and Keyword reuse the same TeachingTagId
        /// members across the request types in this file, so changing one of these tags affects
        /// every request that carries it.
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        /// <summary>
        /// The list is bound to the States tag with IsMarkingEnd items, not to a tag named after
        /// the property. The attribute's tags, not the name IsMarkingEnds, decide how the list is
        /// labelled.
        /// </summary>
        [MessageListMember(TeachingTagId.States, TeachingTagId.IsMarkingEnd)]
        public List<bool> IsMarkingEnds { get; set; }

        /// <summary>
        /// PageIndex and PageSize are plain ints, so a request built without setting them keeps the
        /// C# default of 0 for both.
        /// </summary>
        [MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// The two tags name the list itself and each string inside it. A list left null stays null
        /// on this object, because nothing here replaces it with an empty one.
        /// </summary>
        [MessageListMember(TeachingTagId.ClassIds, TeachingTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        /// <summary>
        /// Convert does no checks of its own and returns whatever ConvertToMessage produces for the
        /// given Message.
        /// </summary>
        public static FindAnswerSheetsByAccountIdRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAnswerSheetsByAccountIdRequest4>(message);
        }
    }

    /// <summary>
    /// find distribution records request3.
    /// </summary>
    [MessageClass(TeachingTagId.FindDistributionRecordsRequest3)]
    public class FindDistributionRecordsRequest3 : ClientRequestMessage
    {
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        [MessageListMember(TeachingTagId.ClassIds, TeachingTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        public static FindDistributionRecordsRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindDistributionRecordsRequest3>(message);
        }
    }

    /// <summary>
    /// Request: find share best cases by ids.
    /// </summary>
    [MessageClass(TeachingTagId.FindShareBestCasesByIdsRequest)]
    public class FindShareBestCasesByIdsRequest : ClientRequestMessage
    {
        /// <summary>
        /// Unlike the list members elsewhere in this file, Ids is a string array bound by a single
        /// MessageMember attribute with no separate item tag.
        /// </summary>
        [MessageMember(TeachingTagId.Ids)]
        public string[] Ids { get; set; }

        public static FindShareBestCasesByIdsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindShareBestCasesByIdsRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find share best cases.
    /// </summary>
    [MessageClass(TeachingTagId.FindShareBestCasesResult)]
    public class FindShareBestCasesResult : DictionaryMessage
    {
        /// <summary>
        /// The item tag ShareBestCaseMessage matches the MessageClass tag on ShareBestCaseMessage
        /// below, which ties each list entry to that type.
        /// </summary>
        [MessageListMember(TeachingTagId.ShareBestCases, TeachingTagId.ShareBestCaseMessage)]
        public List<ShareBestCaseMessage> ShareBestCases { get; set; }

        public static FindShareBestCasesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindShareBestCasesResult>(message);
        }
    }

    /// <summary>
    /// find student exam calendar request3.
    /// </summary>
    [MessageClass(TeachingTagId.FindStudentExamCalendarRequest3)]
    public class FindStudentExamCalendarRequest3 : ClientRequestMessage
    {
        /// <summary>
        /// This has the same shape as FindStudentExamInfoRequest4 below, and only the class tags
        /// tell the two requests apart. Both are keyed by StudentId where the teacher-side requests
        /// use TeacherId.
        /// </summary>
        [MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [MessageListMember(TeachingTagId.ClassIds, TeachingTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        [MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindStudentExamCalendarRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindStudentExamCalendarRequest3>(message);
        }
    }

    /// <summary>
    /// find student exam info request4.
    /// </summary>
    [MessageClass(TeachingTagId.FindStudentExamInfoRequest4)]
    public class FindStudentExamInfoRequest4 : ClientRequestMessage
    {
        [MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [MessageListMember(TeachingTagId.ClassIds, TeachingTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        [MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindStudentExamInfoRequest4 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindStudentExamInfoRequest4>(message);
        }
    }

    /// <summary>
    /// find user class details request2.
    /// </summary>
    [MessageClass(TeachingTagId.FindUserClassDetailsRequest2)]
    public class FindUserClassDetailsRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// This request carries PageSize but no PageIndex, unlike the other paged requests in this
        /// file.
        /// </summary>
        [MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageListMember(TeachingTagId.ClassIds, TeachingTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        [MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindUserClassDetailsRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindUserClassDetailsRequest2>(message);
        }
    }

    /// <summary>
    /// find user class details result2.
    /// </summary>
    [MessageClass(TeachingTagId.FindUserClassDetailsResult2)]
    public class FindUserClassDetailsResult2 : DictionaryMessage
    {
        /// <summary>
        /// SelectedClassId is bound to the plain ClassId tag, so only the property name carries the
        /// "selected" meaning, not the tag.
        /// </summary>
        [MessageMember(TeachingTagId.ClassId)]
        public string SelectedClassId { get; set; }

        [MessageListMember(TeachingTagId.Classes, TeachingTagId.ClassMessage)]
        public List<ClassMessage> Classes { get; set; }

        /// <summary>
        /// AppliedStudents and SelectedClassStudents share the TeachingStudentInfoMessage item tag.
        /// They differ only in their list tags, AppliedStudents and StudentInfos.
        /// </summary>
        [MessageListMember(TeachingTagId.AppliedStudents, TeachingTagId.TeachingStudentInfoMessage)]
        public List<TeachingStudentInfoMessage> AppliedStudents { get; set; }

        /// <summary>
        /// SelectedClassAssistants and TeachingUserInfos likewise share the TeachingUserInfoMessage
        /// item tag and are told apart only by the Assistants and TeachingUserInfos list tags.
        /// </summary>
        [MessageListMember(TeachingTagId.Assistants, TeachingTagId.TeachingUserInfoMessage)]
        public List<TeachingUserInfoMessage> SelectedClassAssistants { get; set; }

        [MessageListMember(TeachingTagId.StudentInfos, TeachingTagId.TeachingStudentInfoMessage)]
        public List<TeachingStudentInfoMessage> SelectedClassStudents { get; set; }

        [MessageListMember(TeachingTagId.TeachingUserInfos, TeachingTagId.TeachingUserInfoMessage)]
        public List<TeachingUserInfoMessage> TeachingUserInfos { get; set; }

        public static FindUserClassDetailsResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindUserClassDetailsResult2>(message);
        }
    }

    /// <summary>
    /// Item: share best case.
    /// </summary>
    [MessageClass(TeachingTagId.ShareBestCaseMessage)]
    public class ShareBestCaseMessage : DictionaryMessage
    {
        /// <summary>
        /// Title is the only member bound on this item type.
        /// </summary>
        [MessageMember(TeachingTagId.Title)]
        public string Title { get; set; }

        public static ShareBestCaseMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ShareBestCaseMessage>(message);
        }
    }
}
