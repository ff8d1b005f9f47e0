/*
 * Reply with a list of AdminCourseMessage3 items under the Courses tag, plus a TotalCount that is
 * carried separately rather than computed from the list.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminGetCoursesSuccess3)]
    class AdminGetCoursesSuccess3 : DictionaryMessage
    {
        [MessageListMember(AdminTagId.Courses, AdminTagId.AdminCourseMessage3)]
        public IReadOnlyList<AdminCourseMessage3> Courses { get; set; }
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }
        public static AdminGetCoursesSuccess3 Convert(Message message)
        {
            return ConvertToMessage<AdminGetCoursesSuccess3>(message);
        }
    }
}
