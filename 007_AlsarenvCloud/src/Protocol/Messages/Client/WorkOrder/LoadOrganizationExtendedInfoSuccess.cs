/*
 * Reply with an organization's extended information, which here is a single int,
 * MaxWorkOrderNumber; Convert rebuilds it from a received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetOrganizationExtendedInfoSuccess)]
    class LoadOrganizationExtendedInfoSuccess : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.MaxWorkOrderNumber)]
        public int MaxWorkOrderNumber { get; set; }

        public static LoadOrganizationExtendedInfoSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadOrganizationExtendedInfoSuccess>(message);
        }
    }
}
