/*
 * Extends FindPagedCollectionRequest with an AdminId under the AdminFindCoursesRequest class tag;
 * Convert rebuilds it from a received Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCoursesRequest)]
    class AdminFindCoursesRequest : FindPagedCollectionRequest
    {
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }
        public static AdminFindCoursesRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindCoursesRequest>(message);
        }
    }
}
