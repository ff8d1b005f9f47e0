/*
 * Request that removes diagnosis items by id. The list container is DiagnosisItemIds, but each
 * element is tagged UserId rather than the DiagnosisItemId tag used in the package requests.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveDiagnosisItems)]
    class RemoveDiagnosisItemsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.DiagnosisItemIds, AdminTagId.UserId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static RemoveDiagnosisItemsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveDiagnosisItemsRequest>(message);
        }
    }
}
