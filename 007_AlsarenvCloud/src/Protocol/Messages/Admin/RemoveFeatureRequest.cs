/*
 * Request to remove features by id. The list uses the FeatureIds tag but each item uses the
 * generic Id tag; Convert gets it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.RemoveFeatureRequest)]
    class RemoveFeatureRequest : ClientRequestMessage
    {
        [MessageListMember(AdminTagId.FeatureIds, AdminTagId.Id)]
        public IReadOnlyList<string> Ids { get; set; }

        public static RemoveFeatureRequest Convert(Message message)
        {
            return ConvertToMessage<RemoveFeatureRequest>(message);
        }
    }
}
