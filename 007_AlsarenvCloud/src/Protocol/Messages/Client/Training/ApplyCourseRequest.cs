/*
 * Describes a client request that sends a whole course, as a nested CourseMessage, to apply for
 * it; Convert maps a received Message onto this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ApplyCourseRequest)]
    internal class ApplyCourseRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseMessage)]
        public CourseMessage Course { get; set; }
        public static ApplyCourseRequest Convert(Message message)
        {
            return ConvertToMessage<ApplyCourseRequest>(message);
        }
    }
}
