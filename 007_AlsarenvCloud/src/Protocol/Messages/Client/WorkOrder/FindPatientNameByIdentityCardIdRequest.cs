/*
 * Request to look up a patient's name by identity-card id; Convert rebuilds it from a Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.FindPatientName)]
    class FindPatientNameByIdentityCardIdRequest:DictionaryMessage
    {
        /// <summary>
        /// The identity-card id travels under the PatientId tag.
        /// </summary>
        [MessageMember(WorkOrderTagId.PatientId)]
        public string IdentityCardId { get; set; }

        public static FindPatientNameByIdentityCardIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindPatientNameByIdentityCardIdRequest>(message);
        }
    }
}
