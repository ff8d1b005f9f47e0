/*
 * Describes a client request naming a user and one course id; Convert maps a received Message onto
 * this type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Training
{
    [MessageClass(TrainingTagId.FindCourseByIdRequest)]
    internal class FindCourseByIdRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }
        public static FindCourseByIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindCourseByIdRequest>(message);
        }
    }
}
