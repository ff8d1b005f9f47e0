/*
 * Has the same single CourseId field as AdminFindCourseRequest but its own AdminFindCourseRequest3
 * class tag, which keeps the versions apart as message types.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCourseRequest3)]
    class AdminFindCourseRequest3 : ClientRequestMessage
    {
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }
        public static AdminFindCourseRequest3 Convert(Message message)
        {
            return ConvertToMessage<AdminFindCourseRequest3>(message);
        }
    }
}
