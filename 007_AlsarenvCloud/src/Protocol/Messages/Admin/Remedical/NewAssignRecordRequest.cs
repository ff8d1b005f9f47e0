/*
 * Request that assigns a set of admin share ids to one user, given by UserId.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewAssignRecord)]
    class NewAssignRecordRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Ids are read from the AdminShareIds list with each entry tagged AdminShareId, the same
        /// pair NewShareRecordRequest uses.
        /// </summary>
        [MessageListMember(AdminTagId.AdminShareIds, AdminTagId.AdminShareId)]
        public IReadOnlyList<string> Ids { get; set; }

        public new static NewAssignRecordRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewAssignRecordRequest>(message);
        }
    }
}
