/*
 * Request that replaces the owning admins of one item identified by Id, sent with the
 * ChangeDiagnosisItemOwnersRequest class tag. The admin ids travel as a tagged list that Convert
 * decodes.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeDiagnosisItemOwnersRequest)]
    class ChangeItemOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.AdminIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> AdminIds { get; set; }

        public static new ChangeItemOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeItemOwnersRequest>(message);
        }
    }
}
