/*
 * Extends FindPagedCollectionRequest with a course Id under the Id tag, for finding the users who
 * paid for that course; Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Training
{
    [MessageClass(AdminTagId.AdminFindCoursePaidUsersRequest)]
    class AdminFindCoursePaidUsersRequest : FindPagedCollectionRequest
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        public static AdminFindCoursePaidUsersRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindCoursePaidUsersRequest>(message);
        }
    }
}
