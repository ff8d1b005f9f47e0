/*
 * Client request naming the organization whose users are wanted; Convert turns a received Message
 * into this type through the inherited ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetUsersByOrganization)]
    class GetUsersByOrganizationRequest : ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        public static GetUsersByOrganizationRequest Convert(Message message)
        {
            return ConvertToMessage<GetUsersByOrganizationRequest>(message);
        }
    }
}
