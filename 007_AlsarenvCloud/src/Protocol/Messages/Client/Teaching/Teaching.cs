/*
 * Defines the teaching-area message contracts. Request types derive from ClientRequestMessage, and
 * result and record types derive from DictionaryMessage. Each class carries a MessageClass
 * attribute, and each property carries a MessageMember or MessageListMember attribute; every one
 * of these names a TeachingTagId constant. That constant, not the C# name, is the key a class or
 * property is tied to. Requests carry ids, paging numbers and keyword strings. Results carry lists
 * of record types that are themselves tagged, so a list can name the tag of its elements. Each
 * class has a static Convert that turns a received generic Message into its own type through
 * DictionaryMessage.ConvertToMessage<T>, and the typed properties are read after that call.
 */
namespace Alsaren.vCloud.Protocol.Messages.Client.Teaching {
    /// <summary>
    /// The attribute names a tag, not the class, so the class name and the tag constant are
    /// separate things. The three members below are the whole payload: one class id, one student id
    /// and one bool.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.ApprovalStudentApplicationRequest)]
    public class ApprovalStudentApplicationRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        /// <summary>
        /// IsAgree is a bool, so a new instance holds false until it is set; on this type an unset
        /// value and an explicit false look the same.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.IsAgree)]
        public bool IsAgree { get; set; }

        /// <summary>
        /// Builds the typed message from a generic Message by calling
        /// DictionaryMessage.ConvertToMessage with this class as the type argument. Every Convert
        /// in the file repeats this body with only that type argument changed, so a new message
        /// class needs its own copy naming itself.
        /// </summary>
        public static ApprovalStudentApplicationRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<ApprovalStudentApplicationRequest>(message);
        }
    }

    /// <summary>
    /// A single list of TeachingUserInfoMessage records under the Assistants tag.
    /// FindUserClassDetailsResult uses the same list and element tag pair for its
    /// SelectedClassAssistants.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindClassesAssistantsResult)]
    public class FindClassesAssistantsResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        /// <summary>
        /// MessageListMember takes two tags. The first is the key of the list itself; the second is
        /// the element tag, here the same constant that TeachingUserInfoMessage is registered under
        /// near the end of the file.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.Assistants, TeachingTagId.TeachingUserInfoMessage)]
        public System.Collections.Generic.IReadOnlyList<TeachingUserInfoMessage> Assistants { get; set; }

        public static FindClassesAssistantsResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindClassesAssistantsResult>(message);
        }
    }

    /// <summary>
    /// Selects by both a class id and a course id. Their ClassId and CourseId tags are the same
    /// ones used by RemoveStudentRequest, EditStudentAssistantRequest and
    /// TeachingStudentInfoMessage.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindClassesAssistantsRequest)]
    public class FindClassesAssistantsRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.CourseId)]
        public string CourseId { get; set; }

        public static FindClassesAssistantsRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindClassesAssistantsRequest>(message);
        }
    }

    /// <summary>
    /// Has a PageSize but no PageIndex or StartIndex member, unlike the other paged requests here.
    /// Only the size of a page travels with this request.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindUserClassDetailsRequest)]
    public class FindUserClassDetailsRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        /// <summary>
        /// The property is named SelectedClassId, but its key is the plain ClassId tag, the same
        /// key every other ClassId member in the file uses.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string SelectedClassId { get; set; }

        /// <summary>
        /// A plain int with no range enforced by this type. A new instance holds 0 until it is set.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindUserClassDetailsRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindUserClassDetailsRequest>(message);
        }
    }

    /// <summary>
    /// Gathers several lists in one reply, together with the id of the selected class: the classes,
    /// the applied students, and the selected class's assistants and students. Each list reuses
    /// element tags that smaller results use too, so the same record types serve both.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindUserClassDetailsResult)]
    public class FindUserClassDetailsResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        /// <summary>
        /// Keyed by ClassId, like SelectedClassId in FindUserClassDetailsRequest, so the request
        /// and the reply store the selected class under the same tag.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string SelectedClassId { get; set; }

        /// <summary>
        /// Uses the same Classes and ClassMessage tag pair as GetClassesResult.Classes, but as a
        /// mutable List instead of IReadOnlyList.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.Classes, TeachingTagId.ClassMessage)]
        public System.Collections.Generic.List<ClassMessage> Classes { get; set; }

        /// <summary>
        /// AppliedStudents and SelectedClassStudents share the TeachingStudentInfoMessage element
        /// tag. Only their list tags differ (AppliedStudents versus StudentInfos), and that
        /// difference is what keeps the two lists apart inside one message.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.AppliedStudents, TeachingTagId.TeachingStudentInfoMessage)]
        public System.Collections.Generic.List<TeachingStudentInfoMessage> AppliedStudents { get; set; }

        /// <summary>
        /// The Assistants and TeachingUserInfoMessage pair matches
        /// FindClassesAssistantsResult.Assistants, so both results store assistants under the same
        /// keys.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.Assistants, TeachingTagId.TeachingUserInfoMessage)]
        public System.Collections.Generic.List<TeachingUserInfoMessage> SelectedClassAssistants { get; set; }

        /// <summary>
        /// The StudentInfos list tag matches FindStudentInfosByClassIdResult.StudentInfos, so the
        /// selected class's students use the same key as the stand-alone student lookup.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.StudentInfos, TeachingTagId.TeachingStudentInfoMessage)]
        public System.Collections.Generic.List<TeachingStudentInfoMessage> SelectedClassStudents { get; set; }

        public static FindUserClassDetailsResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindUserClassDetailsResult>(message);
        }
    }

    /// <summary>
    /// Same four members, with the same tags, as FindDistributionRecordsRequest further down. Only
    /// the MessageClass tag separates the two request types.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindDistributionRecordsRequest2)]
    public class FindDistributionRecordsRequest2 : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        /// <summary>
        /// PageIndex and PageSize are plain ints. This type enforces no range on them, such as
        /// non-negative or non-zero.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        /// <summary>
        /// Keyword is a string reference with no check here, so it may be null, empty or any text
        /// when read.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindDistributionRecordsRequest2 Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindDistributionRecordsRequest2>(message);
        }
    }

    /// <summary>
    /// Returns its records as a List of DistributionMessage2 under the DistributionRecords list
    /// tag, which FindDistributionRecordsResult uses as well.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindDistributionRecordsResult2)]
    public class FindDistributionRecordsResult2 : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.DistributionRecords, TeachingTagId.DistributionMessage)]
        public System.Collections.Generic.List<DistributionMessage2> DistributionRecords { get; set; }

        public static FindDistributionRecordsResult2 Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindDistributionRecordsResult2>(message);
        }
    }

    /// <summary>
    /// Uses StartIndex where the other paged requests use PageIndex. That is a different tag, so
    /// the starting position sits under a different key than on those requests.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindEvaluationAssignmentsRequest)]
    public class FindEvaluationAssignmentsRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        /// <summary>
        /// IsSubmitted is a bool and defaults to false on a new instance, so a request built
        /// without setting it carries false.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.IsSubmitted)]
        public bool IsSubmitted { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StartIndex)]
        public int StartIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindEvaluationAssignmentsRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindEvaluationAssignmentsRequest>(message);
        }
    }

    /// <summary>
    /// One read-only list of EvaluationAssignmentMessage records under the Assignments tag, with no
    /// total count next to it.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindEvaluationAssignmentsResult)]
    public class FindEvaluationAssignmentsResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.Assignments, TeachingTagId.EvaluationAssignmentMessage)]
        public System.Collections.Generic.IReadOnlyList<EvaluationAssignmentMessage> Assignments { get; set; }

        public static FindEvaluationAssignmentsResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindEvaluationAssignmentsResult>(message);
        }
    }

    /// <summary>
    /// Same members and tags as FindStudentExamCalendarRequest and FindStudentExamInfoRequest2. The
    /// three request types are told apart only by their MessageClass tags.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentExamCalendarRequest2)]
    public class FindStudentExamCalendarRequest2 : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindStudentExamCalendarRequest2 Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentExamCalendarRequest2>(message);
        }
    }

    /// <summary>
    /// Declared without an access modifier, so the C# default makes this class internal: it is
    /// reachable only from inside its own assembly, while the request types are public.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentExamCalendarResult2)]
    class FindStudentExamCalendarResult2 : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.ExamInfos, TeachingTagId.DistributionMessage)]
        public System.Collections.Generic.List<DistributionMessage2> ExamCalendars { get; set; }

        public static FindStudentExamCalendarResult2 Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentExamCalendarResult2>(message);
        }
    }

    /// <summary>
    /// Carries a student id and a class id, plus the shared PageIndex, PageSize and Keyword tags,
    /// exactly like the two exam-calendar requests.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentExamInfoRequest2)]
    public class FindStudentExamInfoRequest2 : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindStudentExamInfoRequest2 Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentExamInfoRequest2>(message);
        }
    }

    /// <summary>
    /// Names the student to act on by student id together with class id and course id. The same
    /// three tags open EditStudentAssistantRequest, which adds AssistantId.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.RemoveStudentRequest)]
    public class RemoveStudentRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.CourseId)]
        public string CourseId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        public static RemoveStudentRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<RemoveStudentRequest>(message);
        }
    }

    /// <summary>
    /// Record type used as list elements by FindDistributionRecordsResult and
    /// FindStudentExamCalendarResult. Its MessageClass tag is the element tag those two lists
    /// declare.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.DistributionMessage)]
    public class DistributionMessage : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassName)]
        public string ClassName { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.CourseName)]
        public string CourseName { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ExamName)]
        public string ExamName { get; set; }

        /// <summary>
        /// StartTime and EndTime are DateTime values that hold DateTime.MinValue on a new instance.
        /// This type does not check that EndTime comes after StartTime, and it sets no
        /// DateTimeKind.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StartTime)]
        public System.DateTime StartTime { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.EndTime)]
        public System.DateTime EndTime { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.IsExercises)]
        public bool IsExercises { get; set; }

        /// <summary>
        /// The State value is typed as ExamState from Protocol.Infrastructures, so it carries that
        /// enum-like type rather than a raw number or string.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.State)]
        public Alsaren.vCloud.Protocol.Infrastructures.ExamState State { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.SubmitedInfo)]
        public string SubmitedInfo { get; set; }

        /// <summary>
        /// A nested list whose elements use the ExamSubjectMessage tag, so each record carries its
        /// subjects inside itself.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.ExamSubjects, TeachingTagId.ExamSubjectMessage)]
        public System.Collections.Generic.List<ExamSubjectMessage> ExamSubjects { get; set; }

        public static DistributionMessage Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<DistributionMessage>(message);
        }
    }

    /// <summary>
    /// Adds AssistantId to the student, class and course triple of RemoveStudentRequest.
    /// TeachingStudentInfoMessage also has an AssistantId member under the same tag, so the value
    /// set here and the one read back in student records share a key.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.EditStudentAssistantRequest)]
    public class EditStudentAssistantRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.CourseId)]
        public string CourseId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.AssistantId)]
        public string AssistantId { get; set; }

        public static EditStudentAssistantRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<EditStudentAssistantRequest>(message);
        }
    }

    /// <summary>
    /// A small record that pairs a Name with an int Score. Its Name tag is also used by
    /// TeachingUserInfoMessage.Name.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.ExamSubjectItemMessage)]
    public class ExamSubjectItemMessage : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Score is an int and holds 0 on a new instance, so an unset score and a real score of
        /// zero look the same on this type.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Score)]
        public int Score { get; set; }

        public static ExamSubjectItemMessage Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<ExamSubjectItemMessage>(message);
        }
    }

    /// <summary>
    /// A lookup with one key under the shared Id tag. FindClassesInfoByUserIdRequest has exactly
    /// the same shape and differs only in its MessageClass tag.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindAnswerSheetsByIdRequest)]
    public class FindAnswerSheetsByIdRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        public static FindAnswerSheetsByIdRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindAnswerSheetsByIdRequest>(message);
        }
    }

    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindClassesInfoByUserIdRequest)]
    public class FindClassesInfoByUserIdRequest : ClientRequestMessage {
        /// <summary>
        /// Stored under the same Id tag that DistributionMessage and TeachingUserInfoMessage use
        /// for their own ids.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        public static FindClassesInfoByUserIdRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindClassesInfoByUserIdRequest>(message);
        }
    }

    /// <summary>
    /// Same member set and tags as FindStudentExamCalendarRequest2 above; only the class tag
    /// differs.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentExamCalendarRequest)]
    public class FindStudentExamCalendarRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindStudentExamCalendarRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentExamCalendarRequest>(message);
        }
    }

    /// <summary>
    /// Also internal by default. Its list is typed as DistributionMessage, the type registered
    /// under the element tag it declares.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentExamCalendarResult)]
    class FindStudentExamCalendarResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        /// <summary>
        /// Keyed by ExamInfos rather than DistributionRecords, so the same record type is stored
        /// under a different list key here than in FindDistributionRecordsResult.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.ExamInfos, TeachingTagId.DistributionMessage)]
        public System.Collections.Generic.List<DistributionMessage> ExamCalendars { get; set; }

        public static FindStudentExamCalendarResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentExamCalendarResult>(message);
        }
    }

    /// <summary>
    /// A paged lookup of students by class id, using the same PageIndex, PageSize and Keyword tags
    /// as the other paged requests.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentInfosByClassIdRequest)]
    public class FindStudentInfosByClassIdRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindStudentInfosByClassIdRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentInfosByClassIdRequest>(message);
        }
    }

    /// <summary>
    /// Answers with TeachingStudentInfoMessage records under StudentInfos, the list tag that
    /// FindUserClassDetailsResult also uses for SelectedClassStudents.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindStudentInfosByClassIdResult)]
    public class FindStudentInfosByClassIdResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.StudentInfos, TeachingTagId.TeachingStudentInfoMessage)]
        public System.Collections.Generic.List<TeachingStudentInfoMessage> StudentInfos { get; set; }

        public static FindStudentInfosByClassIdResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindStudentInfosByClassIdResult>(message);
        }
    }

    /// <summary>
    /// Pages by student id alone, without the class id that the exam-calendar requests also carry.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindOnGoingAnswerSheetsRequest)]
    public class FindOnGoingAnswerSheetsRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.StudentId)]
        public string StudentId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindOnGoingAnswerSheetsRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindOnGoingAnswerSheetsRequest>(message);
        }
    }

    /// <summary>
    /// Same members and tags as FindDistributionRecordsRequest2; the MessageClass tag is the only
    /// difference.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindDistributionRecordsRequest)]
    public class FindDistributionRecordsRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static FindDistributionRecordsRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindDistributionRecordsRequest>(message);
        }
    }

    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.FindDistributionRecordsResult)]
    public class FindDistributionRecordsResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        /// <summary>
        /// Its list is typed as DistributionMessage, the type registered under the
        /// DistributionMessage element tag.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.DistributionRecords, TeachingTagId.DistributionMessage)]
        public System.Collections.Generic.List<DistributionMessage> DistributionRecords { get; set; }

        public static FindDistributionRecordsResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<FindDistributionRecordsResult>(message);
        }
    }

    /// <summary>
    /// Links a subject id and an item id to one IsQualified value.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.EvaluationItemMessage)]
    public class EvaluationItemMessage : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.SubjectId)]
        public string SubjectId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ItemId)]
        public string ItemId { get; set; }

        /// <summary>
        /// Despite the Is prefix, IsQualified is typed as QualifiedState rather than bool, so it
        /// can hold whatever values that type defines and not just two.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.IsQualified)]
        public Alsaren.vCloud.Protocol.Infrastructures.QualifiedState IsQualified { get; set; }

        public static EvaluationItemMessage Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<EvaluationItemMessage>(message);
        }
    }

    /// <summary>
    /// Pages classes by teacher id with the shared paging and keyword tags.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.GetClassesRequest)]
    public class GetClassesRequest : ClientRequestMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.TeacherId)]
        public string TeacherId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.PageSize)]
        public int PageSize { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Keyword)]
        public string Keyword { get; set; }

        public static GetClassesRequest Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<GetClassesRequest>(message);
        }
    }

    /// <summary>
    /// The only result in the file that sends TotalCount next to its list. If TotalCount counts
    /// every match and each page holds PageSize items, then TotalCount 45 with PageSize 20 gives
    /// three pages of 20, 20 and 5.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.GetClassesResult)]
    public class GetClassesResult : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        /// <summary>
        /// Read-only here, while FindUserClassDetailsResult declares the same tag pair as a mutable
        /// List.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageListMember(TeachingTagId.Classes, TeachingTagId.ClassMessage)]
        public System.Collections.Generic.IReadOnlyList<ClassMessage> Classes { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static GetClassesResult Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<GetClassesResult>(message);
        }
    }

    /// <summary>
    /// Nests one TeachingUserInfoMessage as a single member (MessageMember, not MessageListMember),
    /// keyed by that type's own class tag, and adds class, course, assistant and class-name context
    /// around it.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.TeachingStudentInfoMessage)]
    public class TeachingStudentInfoMessage : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.TeachingUserInfoMessage)]
        public TeachingUserInfoMessage StudentInfo { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassId)]
        public string ClassId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// Holds only the assistant's id string, not a nested user record.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.AssistantId)]
        public string AssistantId { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.ClassName)]
        public string ClassName { get; set; }

        public static TeachingStudentInfoMessage Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<TeachingStudentInfoMessage>(message);
        }
    }

    /// <summary>
    /// User record nested inside TeachingStudentInfoMessage and listed in the assistant results.
    /// </summary>
    [Alsaren.IUS.Common.Transfer.MessageClass(TeachingTagId.TeachingUserInfoMessage)]
    public class TeachingUserInfoMessage : Alsaren.IUS.Common.Transfer.DictionaryMessage {
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Id)]
        public string Id { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.Name)]
        public string Name { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.NickName)]
        public string NickName { get; set; }

        /// <summary>
        /// FullName is stored under the LastName tag, so the key it is mapped to does not match the
        /// property name.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.LastName)]
        public string FullName { get; set; }

        /// <summary>
        /// CreateTime is a DateTime and holds DateTime.MinValue on a new instance until it is set.
        /// </summary>
        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.CreateTime)]
        public System.DateTime CreateTime { get; set; }

        [Alsaren.IUS.Common.Transfer.MessageMember(TeachingTagId.FirstName)]
        private string FirstName { get; set; }

        public static TeachingUserInfoMessage Convert(Alsaren.IUS.Common.Transfer.Message message) {
            return Alsaren.IUS.Common.Transfer.DictionaryMessage.ConvertToMessage<TeachingUserInfoMessage>(message);
        }
    }
}
