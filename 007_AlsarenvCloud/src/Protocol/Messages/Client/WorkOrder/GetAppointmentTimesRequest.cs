/*
 * Asks for the appointment times of one organization. Convert calls the inherited ConvertToMessage
 * without the DictionaryMessage prefix, which resolves to the same static method.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetAppointmentTimes)]
    class GetAppointmentTimesRequest : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        public static GetAppointmentTimesRequest Convert(Message message)
        {
            return ConvertToMessage<GetAppointmentTimesRequest>(message);
        }
    }
}
