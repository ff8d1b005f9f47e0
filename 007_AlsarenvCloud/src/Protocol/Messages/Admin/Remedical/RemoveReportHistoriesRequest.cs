/*
 * Request that removes poster report history entries. Ids come from PosterHistoyIds with
 * PosterHistoyId elements, and Convert returns the typed request from a generic Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.RemoveReportHistories)]
    class RemoveReportHistoriesRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.PosterHistoyIds, AdminTagId.PosterHistoyId)]
        public IReadOnlyList<string> Ids { get; set; }

        public static new RemoveReportHistoriesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoveReportHistoriesRequest>(message);
        }
    }
}
