/*
 * Public, tagged description of a single diagnosis item, whose id, name and description are all
 * strings. Convert builds it from a Message with the inherited ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.DiagnosisItem)]
    public class WorkOrderDiagItmMessage:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.DiagnosisItemId)]
        public string Id { get; set; }

        [MessageMember(WorkOrderTagId.DiagnosisItemName)]
        public string Name { get; set; }

        [MessageMember(WorkOrderTagId.DiagnosisItemDescription)]
        public string Description { get; set; }

        public static WorkOrderDiagItmMessage Convert(Message message)
        {
            return ConvertToMessage<WorkOrderDiagItmMessage>(message);
        }
    }
}
