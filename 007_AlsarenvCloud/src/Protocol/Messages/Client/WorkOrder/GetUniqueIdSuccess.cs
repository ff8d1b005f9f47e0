/*
 * Reply carrying one work-order id string, bound to the GetWorkOrderIdSuccess tag; Convert
 * rebuilds it from a Message via DictionaryMessage.ConvertToMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetWorkOrderIdSuccess)]
    class GetUniqueIdSuccess:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }

        public static GetUniqueIdSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUniqueIdSuccess>(message);
        }
    }
}
