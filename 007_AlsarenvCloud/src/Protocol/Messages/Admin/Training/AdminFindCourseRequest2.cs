/*
 * Has the same single CourseId field as AdminFindCourseRequest but its own AdminFindCourseRequest2
 * class tag, which keeps the two apart as message types.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCourseRequest2)]
    class AdminFindCourseRequest2 : ClientRequestMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }
        public static AdminFindCourseRequest2 Convert(Message message)
        {
            return ConvertToMessage<AdminFindCourseRequest2>(message);
        }
    }
}
