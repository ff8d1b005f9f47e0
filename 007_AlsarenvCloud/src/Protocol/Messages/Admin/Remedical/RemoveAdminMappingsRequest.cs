/*
 * Request that removes admin share mappings by id. The list is read from AdminShareMappingIds with
 * each element under the AdminId tag, so senders must tag elements that way for them to be found.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveAdminShareMappings)]
    class RemoveAdminMappingsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.AdminShareMappingIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static RemoveAdminMappingsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveAdminMappingsRequest>(message);
        }
    }
}
