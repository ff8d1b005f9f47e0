/*
 * Reply wrapping one WorkOrderMessage under the WorkOrder tag, the same tag used for each item of
 * LoadWorkOrdersSuccess.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadWorkOrderSuccess)]
    class LoadWorkOrderSuccess:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrder)]
        public WorkOrderMessage WorkOrder { get; set; }

        public static LoadWorkOrderSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadWorkOrderSuccess>(message);
        }
    }
}
