/*
 * Request that removes diagnosis packages. Ids come from the DiagnosisPackageIds list with
 * DiagnosisPackageId elements, and Convert builds the typed request from a generic Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveDiagnosisPackages)]
    class RemoveDiagnosisPackagesRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.DiagnosisPackageIds, AdminTagId.DiagnosisPackageId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static RemoveDiagnosisPackagesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveDiagnosisPackagesRequest>(message);
        }
    }
}
