/*
 * Reply with a list of AdminCourseMessage items under the Courses tag, plus a TotalCount that is
 * carried separately rather than computed from the list.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminGetCoursesSuccess)]
    class AdminGetCoursesSuccess : DictionaryMessage
    {
        [MessageListMember(AdminTagId.Courses, AdminTagId.AdminCourseMessage)]
        public IReadOnlyList<AdminCourseMessage> Courses { get; set; }
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }
        public static AdminGetCoursesSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminGetCoursesSuccess>(message);
        }
    }
}
