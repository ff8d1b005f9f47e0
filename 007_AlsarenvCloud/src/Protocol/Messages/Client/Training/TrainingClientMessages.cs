using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// its callers use.
namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    /// <summary>
    /// apply course request1.
    /// </summary>
    [MessageClass(TrainingTagId.ApplyCourseRequest1)]
    internal class ApplyCourseRequest1 : Alsaren.vCloud.Protocol.Messages.Client.Training.ApplyCourseRequest
    {
        public static new ApplyCourseRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ApplyCourseRequest1>(message);
        }
    }

    /// <summary>
    /// apply passed course request1.
    /// </summary>
    [MessageClass(TrainingTagId.ApplyPassedCourseRequest1)]
    internal class ApplyPassedCourseRequest1 : Alsaren.vCloud.Protocol.Messages.Client.Training.ApplyPassedCourseRequest
    {
        public static new ApplyPassedCourseRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ApplyPassedCourseRequest1>(message);
        }
    }

    /// <summary>
    /// course message3.
    /// </summary>
    [MessageClass(TrainingTagId.CourseMessage3)]
    internal class CourseMessage3 : Alsaren.vCloud.Protocol.Messages.Client.Training.CourseMessage2
    {
        [MessageMember(TrainingTagId.CredentialCode)]
        public string CredentialCode { get; set; }

        [MessageMember(TrainingTagId.MyCourseRole)]
        public string MyCourseRole { get; set; }

        [MessageMember(TrainingTagId.CourseNotice)]
        public string CourseNotice { get; set; }

        [MessageListMember(TrainingTagId.AssistantIds, TrainingTagId.AssistantId)]
        public IEnumerable<string> AssistantIds { get; set; }

        [MessageListMember(TrainingTagId.GuestIds, TrainingTagId.GuestId)]
        public IEnumerable<string> GuestIds { get; set; }

        [MessageListMember(TrainingTagId.MeetingMemberIds, TrainingTagId.MeetingMemberId)]
        public IEnumerable<string> MeetingMemberIds { get; set; }

        public static new CourseMessage3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CourseMessage3>(message);
        }
    }

    /// <summary>
    /// find course by id request1.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseByIdRequest1)]
    internal class FindCourseByIdRequest1 : Alsaren.vCloud.Protocol.Messages.Client.Training.FindCourseByIdRequest
    {
        public static new FindCourseByIdRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseByIdRequest1>(message);
        }
    }

    /// <summary>
    /// find course by id result1.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseByIdResult1)]
    internal class FindCourseByIdResult1 : Alsaren.vCloud.Protocol.Messages.Client.Training.FindCourseByIdResult
    {
        public static new FindCourseByIdResult1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseByIdResult1>(message);
        }
    }

    /// <summary>
    /// find courses by filter request3.
    /// </summary>
    [MessageClass(TrainingTagId.FindCoursesByFilterRequest3)]
    internal class FindCoursesByFilterRequest3 : Alsaren.vCloud.Protocol.Messages.Client.Training.FindCoursesByFilterRequest2
    {
        public static new FindCoursesByFilterRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCoursesByFilterRequest3>(message);
        }
    }

    /// <summary>
    /// get courses success3.
    /// </summary>
    [MessageClass(TrainingTagId.GetCoursesSuccess3)]
    internal class GetCoursesSuccess3 : Alsaren.vCloud.Protocol.Messages.Client.Training.GetCoursesSuccess2
    {
        public static new GetCoursesSuccess3 Convert(Message message)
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
        public static TrainingMeetingShareViewResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMeetingShareViewResult>(message);
        }
    }
}
