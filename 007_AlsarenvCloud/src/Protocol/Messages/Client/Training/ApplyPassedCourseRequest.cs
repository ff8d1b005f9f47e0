/*
 * The passed-course counterpart of the apply request, carrying the full course under the
 * CourseMessage tag; Convert maps a received Message onto this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ApplyPassedCourseRequest)]
    internal class ApplyPassedCourseRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseMessage)]
        public CourseMessage Course { get; set; }
        public static ApplyPassedCourseRequest Convert(Message message)
        {
            return ConvertToMessage<ApplyPassedCourseRequest>(message);
        }
    }
}
