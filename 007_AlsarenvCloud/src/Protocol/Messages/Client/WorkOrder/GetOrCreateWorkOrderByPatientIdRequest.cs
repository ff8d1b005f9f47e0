/*
 * Asks for the work order of a patient; the class is tagged AddOrGetWorkOrderByPatientId. It
 * declares only PatientId beyond what ClientRequestMessage holds, and Convert builds it from a
 * Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.AddOrGetWorkOrderByPatientId)]
    class GetOrCreateWorkOrderByPatientIdRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.PatientId)]
        public string PatientId { get; set; }

        public static GetOrCreateWorkOrderByPatientIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetOrCreateWorkOrderByPatientIdRequest>(message);
        }
    }
}
