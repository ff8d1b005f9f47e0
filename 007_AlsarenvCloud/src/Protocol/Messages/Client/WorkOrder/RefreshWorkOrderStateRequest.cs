/*
 * Client request reporting a new state for one work order from one terminal, using the
 * WorkOrderState type from the Infrastructures namespace; Convert builds it from a Message.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.RefreshWorkOrderState)]
    class RefreshWorkOrderStateRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }
        [MessageMember(WorkOrderTagId.TerminalId)]
        public string TerminalId { get; set; }
        /// <summary>
        /// The same WorkOrderState tag carries the state in RemoveWorkOrderResult.
        /// </summary>
        [MessageMember(WorkOrderTagId.WorkOrderState)]
        public WorkOrderState State { get; set; }
        public static RefreshWorkOrderStateRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RefreshWorkOrderStateRequest>(message);
        }
    }
}
