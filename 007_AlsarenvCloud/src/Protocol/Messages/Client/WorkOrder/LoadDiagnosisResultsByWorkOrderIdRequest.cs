/*
 * Asks for the diagnosis results of one work order on behalf of a user. It derives from
 * DictionaryMessage, not ClientRequestMessage, and Convert builds it from a Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadDiagnosisResultsByWorkOrderId)]
    class LoadDiagnosisResultsByWorkOrderIdRequest:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }
        /// <summary>
        /// The caller's id travels under the UserId tag.
        /// </summary>
        [MessageMember(WorkOrderTagId.UserId)]
        public string CurrentUserId { get; set; }

        public static LoadDiagnosisResultsByWorkOrderIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadDiagnosisResultsByWorkOrderIdRequest>(message);
        }
    }
}
