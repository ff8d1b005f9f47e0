/*
 * Request for the groups of the user named by UserId; Convert passes a received Message to the
 * inherited ConvertToMessage, typed to this class.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindGroupsByUserRequest)]
    class FindGroupsByUserRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        public static FindGroupsByUserRequest Convert(Message message)
        {
            return ConvertToMessage<FindGroupsByUserRequest>(message);
        }
    }
}
