/*
 * Request naming a poster history entry by Id together with a PatientId, converted from a generic
 * Message by ConvertToMessage. It has no lists or enums, only these two tagged strings.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyResendPosterHistory)]
    class ModifyResendPosterHistoryRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        [MessageMember(AdminTagId.PatientId)]
        public string PatientId { get; set; }

        public static new ModifyResendPosterHistoryRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyResendPosterHistoryRequest>(message);
        }
    }
}
