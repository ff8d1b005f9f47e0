/*
 * Reply to the identity-card name lookup, carrying the first and last name as separate tagged
 * members. Convert builds it from a Message through DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.FindPatientNameResult)]
    class FindPatientNameByIdentityCardIdResult:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.FirstName)]
        public string FirstName { get; set; }
        [MessageMember(WorkOrderTagId.LastName)]
        public string LastName { get; set; }

        public static FindPatientNameByIdentityCardIdResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindPatientNameByIdentityCardIdResult>(message);
        }
    }
}
