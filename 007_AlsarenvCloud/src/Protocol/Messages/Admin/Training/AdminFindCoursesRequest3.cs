/*
 * Has the same AdminId field as AdminFindCoursesRequest but its own AdminFindCoursesRequest3 class
 * tag; Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCoursesRequest3)]
    class AdminFindCoursesRequest3 : FindPagedCollectionRequest
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }
        public static AdminFindCoursesRequest3 Convert(Message message)
        {
            return ConvertToMessage<AdminFindCoursesRequest3>(message);
        }
    }
}
