/*
 * Single-user counterpart of AssignTerminalsToVistorsRequest: one UserId member plus terminal and
 * organization id lists. Those lists reuse the same container and element tags, so both requests
 * lay them out identically, and Convert rebuilds the request from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.AssignUserTerminalRequest)]
    class AssignUserTerminalRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        public static new AssignUserTerminalRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AssignUserTerminalRequest>(message);
        }
    }
}
