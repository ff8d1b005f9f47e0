/*
 * Reply to a removal, reporting a WorkOrderState value rather than a plain flag; Convert builds it
 * from a Message via DictionaryMessage.ConvertToMessage.
 */
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.RemoveWorkOrderResult)]
    class RemoveWorkOrderResult:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderState)]
        public WorkOrderState WorkOrderState { get; set; }

        public static RemoveWorkOrderResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveWorkOrderResult>(message);
        }
    }
}
