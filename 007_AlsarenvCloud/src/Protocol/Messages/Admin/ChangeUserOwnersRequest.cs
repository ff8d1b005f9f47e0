/*
 * Request that sets the owning admins of the user named by Id, laid out like the other
 * owner-change requests with an AdminIds list of AdminId entries. Convert rebuilds it from a
 * Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeUserOwnersRequest)]
    class ChangeUserOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { get; set; }

        public static new ChangeUserOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeUserOwnersRequest>(message);
        }
    }
}
