/*
 * Request that removes poster configurations by id and is registered under the DeletePosterConfig
 * tag. Ids come from PosterConfigIds with each element tagged AdminId.
 */
using Alsaren.IUS.Common.Transfer;
using System.Collections.Generic;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.DeletePosterConfig)]
    class RemovePosterConfigsRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.PosterConfigIds, AdminTagId.AdminId)]
        public IReadOnlyList<string> Ids { get; set; }
        
        public static new RemovePosterConfigsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemovePosterConfigsRequest>(message);
        }
    }
}
