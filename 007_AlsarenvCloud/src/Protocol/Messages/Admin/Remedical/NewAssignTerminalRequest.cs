/*
 * Request that assigns terminals and organizations to the user named by UserId. Both id lists use
 * the container and element tag pairs found in the admin share requests, and Convert turns a
 * generic Message into this typed form.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewAssignTerminal)]
    class NewAssignTerminalRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }

        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        public new static NewAssignTerminalRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewAssignTerminalRequest>(message);
        }
    }
}
