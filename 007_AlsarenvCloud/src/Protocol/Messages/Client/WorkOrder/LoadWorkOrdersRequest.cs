/*
 * Paged request for work orders. It adds a WorkOrderFilterMessage and a LoadAll flag to the page
 * index, page size and keyword inherited from PagedCollectionRequest.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadWorkOrders)]
    class LoadWorkOrdersRequest:PagedCollectionRequest
    {
        [MessageMember(WorkOrderTagId.WorkOrderFilter)]
        public WorkOrderFilterMessage Filter { get; set; }

        [MessageMember(WorkOrderTagId.LoadAll)]
        public bool LoadAll { get; set; }

        public static LoadWorkOrdersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadWorkOrdersRequest>(message);
        }
    }
}
