/*
 * Reply to a new diagnosis package request with no members of its own. The MessageClass tag is
 * what sets it apart, and Convert returns the typed form.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewDiagnosisPackageResult)]
    class NewDiagnosisPackageResult : DictionaryMessage
    {
        public new static NewDiagnosisPackageResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewDiagnosisPackageResult>(message);
        }
    }
}
