/*
 * Reply with a list of AdminCourseMessage2 items under the Courses tag, plus a TotalCount that is
 * carried separately rather than computed from the list.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminGetCoursesSuccess2)]
    class AdminGetCoursesSuccess2 : DictionaryMessage
    {
        [MessageListMember(AdminTagId.Courses, AdminTagId.AdminCourseMessage2)]
        public IReadOnlyList<AdminCourseMessage2> Courses { get; set; }
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }
        public static AdminGetCoursesSuccess2 Convert(Message message)
        {
            return ConvertToMessage<AdminGetCoursesSuccess2>(message);
        }
    }
}
