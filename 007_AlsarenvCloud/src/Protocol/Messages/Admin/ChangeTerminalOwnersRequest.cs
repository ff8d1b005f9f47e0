/*
 * Request that sets the owning admins of the terminal named by Id, with the admin ids sent as an
 * AdminIds list of AdminId elements. Convert rebuilds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeTerminalOwnersRequest)]
    class ChangeTerminalOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { get; set; }

        public static new ChangeTerminalOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeTerminalOwnersRequest>(message);
        }
    }
}
