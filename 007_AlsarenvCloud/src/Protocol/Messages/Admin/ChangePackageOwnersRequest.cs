/*
 * Request that sets the owning admins of one package named by Id, sent with the
 * ChangeDiagnosisPackageOwnersRequest class tag. Its admin id list and Convert follow the same
 * layout as the other owner-change requests.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeDiagnosisPackageOwnersRequest)]
    class ChangePackageOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { get; set; }

        public static new ChangePackageOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangePackageOwnersRequest>(message);
        }
    }
}
