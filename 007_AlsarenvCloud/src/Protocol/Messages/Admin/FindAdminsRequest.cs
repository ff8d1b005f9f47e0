/*
 * Paged admin lookup that adds no members, so its fields come from FindPagedCollectionRequest.
 * Convert rebuilds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindAdmins)]
    class FindAdminsRequest : FindPagedCollectionRequest
    {
        public static new FindAdminsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAdminsRequest>(message);
        }
    }
}
