/*
 * Request for the owners of the user given by UserId; Convert gets this type from a received
 * Message through the inherited ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserOwnersRequest)]
    class FindUserOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        public static FindUserOwnersRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserOwnersRequest>(message);
        }
    }
}
