/*
 * Typed reply to a new diagnosis item request. It declares no members of its own, so its payload
 * is whatever the base DictionaryMessage carries, and Convert returns it as this type.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewDiagnosisItemResult)]
    class NewDiagnosisItemResult : DictionaryMessage
    {
        public new static NewDiagnosisItemResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewDiagnosisItemResult>(message);
        }
    }
}
