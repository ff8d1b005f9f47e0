/*
 * Request to remove visitors by user id, with the same list tags as RemoveUserRequest, plus a
 * DeleteFromDb flag and an int Number. Convert gets it from a received Message through
 * ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveVisitorRequest)]
    class RemoveVisitorRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> Ids { get; set; }
        
        [MessageMember(AdminTagId.DeleteFromDb)]
        public bool DeleteFromDb { get; set; }

        [MessageMember(AdminTagId.Number)]
        public int Number { get; set; }

        public static RemoveVisitorRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveVisitorRequest>(message);
        }
    }
}
