/*
 * Request that removes data push history entries. Ids are read from DataPushHistoyIds with each
 * element tagged DataPushHistoyId, and Convert returns the typed request from a generic Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveDataPushHistoriesRequest)]
    class RemoveDataPushHistoriesRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.DataPushHistoyIds, AdminTagId.DataPushHistoyId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static new RemoveDataPushHistoriesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveDataPushHistoriesRequest>(message);
        }
    }
}
