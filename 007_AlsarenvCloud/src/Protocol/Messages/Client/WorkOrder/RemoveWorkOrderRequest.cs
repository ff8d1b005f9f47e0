/*
 * Client request to remove the work order named by WorkOrderId; Convert rebuilds it from a
 * received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.RemoveWorkOrder)]
    class RemoveWorkOrderRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }

        public static RemoveWorkOrderRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveWorkOrderRequest>(message);
        }
    }
}
