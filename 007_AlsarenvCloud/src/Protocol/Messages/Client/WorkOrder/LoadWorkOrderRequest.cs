/*
 * Client request for a single work order identified by WorkOrderId; Convert turns a received
 * Message into this type.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadWorkOrder)]
    class LoadWorkOrderRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }

        public static LoadWorkOrderRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadWorkOrderRequest>(message);
        }
    }
}
