/*
 * Defines the training messages for applying to courses, finding courses and reading a meeting
 * share view. Each is bound to TrainingTagId tags by attributes and has a static Convert that
 * passes a Message to DictionaryMessage.ConvertToMessage for its own type. CourseMessage3 is the
 * shared course record: it appears as a single member in the apply requests and in
 * FindCourseByIdResult1, and as the list item of GetCoursesSuccess3, always under the
 * TrainingTagId.CourseMessage3 tag that is also its class tag. Because CourseMessage3 is internal,
 * every type exposing it as a public property must also be internal, or the C# accessibility rules
 * reject the build. TrainingMeetingShareViewResult takes its list item tag from the live video tag
 * set.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    /// <summary>
    /// apply course request1.
    /// </summary>
    [MessageClass(TrainingTagId.ApplyCourseRequest1)]
    internal class ApplyCourseRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// ApplyCourseRequest1 and ApplyPassedCourseRequest1 carry the same single course member,
        /// and only their class tags set them apart.
        /// </summary>
        [MessageMember(TrainingTagId.CourseMessage3)]
        public CourseMessage3 Course { get; set; }

        public static ApplyCourseRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ApplyCourseRequest1>(message);
        }
    }

    /// <summary>
    /// apply passed course request1.
    /// </summary>
    [MessageClass(TrainingTagId.ApplyPassedCourseRequest1)]
    internal class ApplyPassedCourseRequest1 : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseMessage3)]
        public CourseMessage3 Course { get; set; }

        public static ApplyPassedCourseRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ApplyPassedCourseRequest1>(message);
        }
    }

    /// <summary>
    /// Item: course member.
    /// </summary>
    [MessageClass(TrainingTagId.CourseMemberMessage)]
    public class CourseMemberMessage : DictionaryMessage
    {
        /// <summary>
        /// CourseMemberMessage is public and holds no CourseMessage3, so it is not bound by the
        /// internal restriction that the course-carrying types follow.
        /// </summary>
        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(TrainingTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// CourseRole is the same enum type that CourseMessage3 uses for MyCourseRole, though the
        /// two properties are bound to different tags.
        /// </summary>
        [MessageMember(TrainingTagId.CourseRole)]
        public CourseRole CourseRole { get; set; }

        [MessageMember(TrainingTagId.IsNoSpeaking)]
        public bool IsNoSpeaking { get; set; }

        /// <summary>
        /// The avatar travels as one byte array member rather than as a list of items, and it stays
        /// null when never set.
        /// </summary>
        [MessageMember(TrainingTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }

        public static CourseMemberMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CourseMemberMessage>(message);
        }
    }

    /// <summary>
    /// course message3.
    /// </summary>
    [MessageClass(TrainingTagId.CourseMessage3)]
    internal class CourseMessage3 : DictionaryMessage
    {
        [MessageMember(TrainingTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Name shares the TrainingTagId.Name tag with CourseMemberMessage.Name.
        /// </summary>
        [MessageMember(TrainingTagId.Name)]
        public string Name { get; set; }

        [MessageMember(TrainingTagId.Information)]
        public string Information { get; set; }

        [MessageMember(TrainingTagId.Price)]
        public float Price { get; set; }

        [MessageMember(TrainingTagId.State)]
        public CourseState State { get; set; }

        /// <summary>
        /// The property and its tag are both spelled StarTime. The tag is what binds the member, so
        /// renaming only the property leaves the binding unchanged.
        /// </summary>
        [MessageMember(TrainingTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(TrainingTagId.Duration)]
        public int Duration { get; set; }

        /// <summary>
        /// StarTime, Deadline and CreateTime are DateTime values, and any of them left unset holds
        /// DateTime's default, the minimum value.
        /// </summary>
        [MessageMember(TrainingTagId.Deadline)]
        public DateTime Deadline { get; set; }

        [MessageMember(TrainingTagId.ApplyState)]
        public ApplyState ApplyState { get; set; }

        [MessageMember(TrainingTagId.LiveDataSourceType)]
        public LiveDataSourceType LiveDataSourceType { get; set; }

        [MessageMember(TrainingTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// The fully qualified name pins TeacherMessage to the type in this Training namespace.
        /// </summary>
        [MessageMember(TrainingTagId.TeacherMessage)]
        public Alsaren.vCloud.Protocol.Messages.Client.Training.TeacherMessage TeacherMessage { get; set; }

        [MessageMember(TrainingTagId.ConversationId)]
        public string ConversationId { get; set; }

        [MessageMember(TrainingTagId.Poster)]
        public string Poster { get; set; }

        /// <summary>
        /// The StudentIds list tag holds one entry tagged StudentId for each student id string.
        /// </summary>
        [MessageListMember(TrainingTagId.StudentIds, TrainingTagId.StudentId)]
        public List<string> StudentIds { get; set; }

        [MessageMember(TrainingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(TrainingTagId.CourseAvailability)]
        public CourseAvailability CourseAvailability { get; set; }

        [MessageMember(TrainingTagId.TeacherState)]
        public TeacherState TeacherState { get; set; }

        [MessageMember(TrainingTagId.StartInAdvance)]
        public bool StartInAdvance { get; set; }

        /// <summary>
        /// CurrencyType is taken by full name from Infrastructures.OrderForms, the same type that
        /// PaidVideoInfoMessage uses for its price.
        /// </summary>
        [MessageMember(TrainingTagId.CurrencyType)]
        public Alsaren.vCloud.Protocol.Infrastructures.OrderForms.CurrencyType CurrencyType { get; set; }

        [MessageMember(TrainingTagId.IsPaid)]
        public bool IsPaid { get; set; }

        [MessageMember(TrainingTagId.CredentialCode)]
        public string CredentialCode { get; set; }

        [MessageMember(TrainingTagId.MyCourseRole)]
        public CourseRole MyCourseRole { get; set; }

        [MessageMember(TrainingTagId.CourseNotice)]
        public string CourseNotice { get; set; }

        /// <summary>
        /// AssistantIds, GuestIds and MeetingMemberIds are declared as IEnumerable&lt;string&gt;
        /// rather than List&lt;string&gt;. Code reading them can only enumerate them, not index or
        /// add to them, unless it copies them first.
        /// </summary>
        [MessageListMember(TrainingTagId.AssistantIds, TrainingTagId.AssistantIdsItem)]
        public IEnumerable<string> AssistantIds { get; set; }

        [MessageListMember(TrainingTagId.GuestIds, TrainingTagId.GuestIdsItem)]
        public IEnumerable<string> GuestIds { get; set; }

        [MessageListMember(TrainingTagId.MeetingMemberIds, TrainingTagId.MeetingMemberIdsItem)]
        public IEnumerable<string> MeetingMemberIds { get; set; }

        /// <summary>
        /// Each ChannelDatas entry is tagged ChannelMessage.
        /// </summary>
        [MessageListMember(TrainingTagId.ChannelDatas, TrainingTagId.ChannelMessage)]
        public List<ChannelMessage> ChannelDatas { get; set; }

        public static CourseMessage3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CourseMessage3>(message);
        }
    }

    /// <summary>
    /// find course by id request1.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseByIdRequest1)]
    public class FindCourseByIdRequest1 : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        public static FindCourseByIdRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseByIdRequest1>(message);
        }
    }

    /// <summary>
    /// find course by id result1.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseByIdResult1)]
    internal class FindCourseByIdResult1 : DictionaryMessage
    {
        /// <summary>
        /// The same CourseMessage3 tag serves as the member tag here and as the item tag in
        /// GetCoursesSuccess3, and both match the class tag on CourseMessage3.
        /// </summary>
        [MessageMember(TrainingTagId.CourseMessage3)]
        public CourseMessage3 Course { get; set; }

        public static FindCourseByIdResult1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseByIdResult1>(message);
        }
    }

    /// <summary>
    /// find courses by filter request3.
    /// </summary>
    [MessageClass(TrainingTagId.FindCoursesByFilterRequest3)]
    public class FindCoursesByFilterRequest3 : ClientRequestMessage
    {
        /// <summary>
        /// This request filters by MemberId. Its keyword tag is KeyWord from TrainingTagId, spelled
        /// differently from the Keyword tag of TeachingTagId.
        /// </summary>
        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(TrainingTagId.PageSize)]
        public int PageSize { get; set; }

        [MessageMember(TrainingTagId.KeyWord)]
        public string KeyWord { get; set; }

        /// <summary>
        /// Each filter is a CourseFilter entry under the CourseFilters list tag, and a null list
        /// stays null on this object.
        /// </summary>
        [MessageListMember(TrainingTagId.CourseFilters, TrainingTagId.CourseFilter)]
        public List<CourseFilter> CourseFilters { get; set; }

        public static FindCoursesByFilterRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCoursesByFilterRequest3>(message);
        }
    }

    /// <summary>
    /// get courses success3.
    /// </summary>
    [MessageClass(TrainingTagId.GetCoursesSuccess3)]
    internal class GetCoursesSuccess3 : DictionaryMessage
    {
        /// <summary>
        /// A null or empty Courses list is passed through as is, because nothing in this class
        /// fills or checks it.
        /// </summary>
        [MessageListMember(TrainingTagId.Courses, TrainingTagId.CourseMessage3)]
        public List<CourseMessage3> Courses { get; set; }

        public static GetCoursesSuccess3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCoursesSuccess3>(message);
        }
    }

    /// <summary>
    /// Reply: training meeting share view.
    /// </summary>
    [MessageClass(TrainingTagId.TrainingMeetingShareViewResult)]
    public class TrainingMeetingShareViewResult : DictionaryMessage
    {
        [MessageMember(TrainingTagId.State)]
        public LiveStates State { get; set; }

        /// <summary>
        /// The list tag comes from TrainingTagId but the item tag comes from LiveVideoTagId,
        /// matching the fully named LiveTerminalInfoMessage type from the Live namespace.
        /// </summary>
        [MessageListMember(TrainingTagId.LiveTerminals, LiveVideoTagId.LiveTerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Live.LiveTerminalInfoMessage> LiveTerminals { get; set; }

        public static TrainingMeetingShareViewResult Convert(Message message)
        {
            // As with every Convert here, the caller picks the target type, and this method does
            // not compare the message's class tag with it before converting.
            return DictionaryMessage.ConvertToMessage<TrainingMeetingShareViewResult>(message);
        }
    }
}
