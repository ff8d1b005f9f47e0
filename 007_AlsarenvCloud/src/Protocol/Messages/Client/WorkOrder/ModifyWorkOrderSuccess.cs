/*
 * Reply to a work-order update carrying only the int under the WorkOrderNumber tag; Convert
 * rebuilds it from a received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.UpdateWorkOrderSuccess)]
    class ModifyWorkOrderSuccess:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderNumber)]
        public int WorkOrderNumber { get; set; }

        public static ModifyWorkOrderSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyWorkOrderSuccess>(message);
        }
    }
}
