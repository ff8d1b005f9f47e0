/*
 * Request to remove users. It lists ids under UserIds, with each item tagged UserId, the same list
 * tags RemoveVisitorRequest uses. Convert gets it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveUser)]
    class RemoveUserRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static RemoveUserRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveUserRequest>(message);
        }
    }
}
