/*
 * Describes a client request that sends a whole course as a nested CourseMessage to change its
 * details; Convert maps a received Message onto this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.ChangeCourseInfoRequest)]
    internal class ChangeCourseInfoRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseMessage)]
        public CourseMessage Course { get; set; }
        public static ChangeCourseInfoRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeCourseInfoRequest>(message);
        }
    }
}
