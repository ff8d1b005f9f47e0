/*
 * Request that creates an admin share from ShareAdminId to ReceiveAdminId covering the listed
 * organization and terminal ids. It has no Id of its own, unlike ModifyAdminShareRequest, which
 * carries the same two lists.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    [MessageClass(AdminTagId.NewAdminShare)]
    class NewAdminShareRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.ShareAdminId)]
        public string ShareAdminId { get; set; }
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public string ReceiveAdminId { get; set; }

        /// <summary>
        /// Same container and element tag pairs as ModifyAdminShareRequest, so both requests lay
        /// out these lists alike.
        /// </summary>
        [MessageListMember(AdminTagId.OrganizationIds, AdminTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }
        [MessageListMember(AdminTagId.TerminalIds, AdminTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }

        public new static NewAdminShareRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewAdminShareRequest>(message);
        }
    }
}
