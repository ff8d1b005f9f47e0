/*
 * Asks for extended information about one organization, identified by OrganizationId. It derives
 * from DictionaryMessage, and Convert builds it via ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetOrganizationExtendedInfo)]
    class LoadOrganizationExtendedInfoRequest:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        public static LoadOrganizationExtendedInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadOrganizationExtendedInfoRequest>(message);
        }
    }
}
