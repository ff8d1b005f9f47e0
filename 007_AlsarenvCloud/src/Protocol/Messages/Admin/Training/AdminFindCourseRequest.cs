/*
 * Request naming one course by CourseId; its class tag is AdminFindCourse, without the Request
 * suffix that versions 2 and 3 use.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCourse)]
    class AdminFindCourseRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }
        public static AdminFindCourseRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindCourseRequest>(message);
        }
    }
}
