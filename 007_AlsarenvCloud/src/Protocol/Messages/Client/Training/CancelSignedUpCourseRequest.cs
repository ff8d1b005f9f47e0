/*
 * Describes a client request to cancel one student's sign-up for a course, identified by course id
 * and student id; Convert maps a received Message onto it.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.CancelSignedUpCourseRequest)]
    internal class CancelSignedUpCourseRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        [MessageMember(TrainingTagId.StudentId)]
        public string StudentId { get; set; }
        public static CancelSignedUpCourseRequest Convert(Message message)
        {
            return ConvertToMessage<CancelSignedUpCourseRequest>(message);
        }
    }
}
