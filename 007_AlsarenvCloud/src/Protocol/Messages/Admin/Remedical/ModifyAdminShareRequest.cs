/*
 * Typed form of the admin request that changes the organizations and terminals tied to an existing
 * admin share chosen by Id. Convert turns a received generic Message into this type through
 * DictionaryMessage.ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.ModifyAdminShare)]
    class ModifyAdminShareRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }
        /// <summary>
        /// Both lists use two tags: one for the container and one for each element.
        /// </summary>
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        /// <summary>
        /// The new modifier hides the base Convert, so callers get this concrete request type
        /// rather than the base type.
        /// </summary>
        public new static ModifyAdminShareRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ModifyAdminShareRequest>(message);
        }
    }
}
