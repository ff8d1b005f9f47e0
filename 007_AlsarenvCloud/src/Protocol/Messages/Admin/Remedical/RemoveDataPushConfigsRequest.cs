/*
 * Request that removes data push configurations by id. The ids come from the DataPushConfigIds
 * list, and each element is tagged AdminId, which a sender must match.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveDataPushConfigsRequest)]
    class RemoveDataPushConfigsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.DataPushConfigIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> Ids { get; set; }
        
        public static new RemoveDataPushConfigsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveDataPushConfigsRequest>(message);
        }
    }
}
