/*
 * Request that sets the owning admins of the user group named by Id. The ids are a tagged AdminIds
 * list, and Convert rebuilds the request from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeUserGroupOwnersRequest)]
    class ChangeUserGroupOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { get; set; }

        public static new ChangeUserGroupOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeUserGroupOwnersRequest>(message);
        }
    }
}
