/*
 * Request to remove admins. It lists their ids under the AdminIds tag, with each item tagged
 * AdminId; Convert gets it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveAdmin)]
    class RemoveAdminRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static RemoveAdminRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveAdminRequest>(message);
        }
    }
}
