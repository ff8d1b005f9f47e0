/*
 * Request assigning terminals to a group of users, with an extra list of organization ids. All
 * three lists are encoded as a container tag with one element tag per entry, and Convert rebuilds
 * the request from a Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AssignTerminalsToVistorsRequest)]
    class AssignTerminalsToVistorsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> UserIds { get; set; }

        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        public static new AssignTerminalsToVistorsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AssignTerminalsToVistorsRequest>(message);
        }
    }
}
