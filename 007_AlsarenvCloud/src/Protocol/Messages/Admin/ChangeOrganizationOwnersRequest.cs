/*
 * Request that sets the owning admins of the organization named by Id. The admin ids are a list
 * under AdminIds with one AdminId element each, and Convert rebuilds the request from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeOrganizationOwnersRequest)]
    class ChangeOrganizationOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { get; set; }

        public static new ChangeOrganizationOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeOrganizationOwnersRequest>(message);
        }
    }
}
