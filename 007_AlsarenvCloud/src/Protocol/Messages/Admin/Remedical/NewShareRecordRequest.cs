/*
 * Request that shares the listed admin share ids with the admin given by ReceiveAdminId. The ids
 * use the AdminShareIds container with AdminShareId elements, and Convert maps a generic Message
 * onto this type.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewShareRecord)]
    class NewShareRecordRequest: ClientRequestMessage
    {
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public string ReceiveAdminId { get; set; }

        [MessageListMember(AdminTagId.AdminShareIds, AdminTagId.AdminShareId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static NewShareRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewShareRecordRequest>(message);
        }
    }
}
