/*
 * Request to remove organizations. It lists their ids under OrganizationIds, with each item tagged
 * OrganizationId; Convert gets it from a received Message through ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveOrganization)]
    class RemoveOrganizationRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static RemoveOrganizationRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveOrganizationRequest>(message);
        }
    }
}
