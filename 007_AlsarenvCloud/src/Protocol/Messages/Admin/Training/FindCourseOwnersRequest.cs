/*
 * Request naming a course by CourseId, for finding its owners; Convert rebuilds it from a Message
 * through the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.FindCourseOwnersRequest)]
    class FindCourseOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }
        public static FindCourseOwnersRequest Convert(Message message)
        {
            return ConvertToMessage<FindCourseOwnersRequest>(message);
        }
    }
}
