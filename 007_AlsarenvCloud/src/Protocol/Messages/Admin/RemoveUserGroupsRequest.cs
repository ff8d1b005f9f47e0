/*
 * Request to remove user groups. The list uses the UserGroupIds tag and each item uses the generic
 * Id tag; Convert gets it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveUserGroupRequest)]
    class RemoveUserGroupsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.UserGroupIds, AdminTagId.Id)]
        public IReadOnlyList<string> Ids { get; set; }

        public static RemoveUserGroupsRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveUserGroupsRequest>(message);
        }
    }
}
