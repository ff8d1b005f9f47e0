/*
 * Request that removes storage servers by id and is registered under the RemoveStorageServers tag.
 * The ids are read from StorageServerIds with each element tagged AdminId.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveStorageServers)]
    class RemoveStorageServerRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.StorageServerIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static RemoveStorageServerRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveStorageServerRequest>(message);
        }
    }
}
