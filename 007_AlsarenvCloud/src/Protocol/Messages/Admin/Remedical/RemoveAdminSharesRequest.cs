/*
 * Request that removes admin shares by id, read from the AdminShareIds list. Its elements carry
 * the AdminId tag, not the AdminShareId tag used in NewAssignRecordRequest.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveAdminShares)]
    class RemoveAdminSharesRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.AdminShareIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static RemoveAdminSharesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveAdminSharesRequest>(message);
        }
    }
}
