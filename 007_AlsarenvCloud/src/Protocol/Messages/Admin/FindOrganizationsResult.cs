using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response organizations to user.
    /// </summary>
    [MessageClass(AdminTagId.FindOrganizationsResult)]
    class FindOrganizationsResult : DictionaryMessage
    {
        /// <summary>
        /// The total count.
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// The organizations.
        /// </summary>
        [MessageListMember(AdminTagId.Organizations, AdminTagId.Organization)]
        public IReadOnlyList<OrganizationMessage> Organizations { get; set; }

        /// <summary>
        /// Hides the base Convert. TotalCount covers every match, while Organizations holds only
        /// the current page of full OrganizationMessage entries.
        /// </summary>
        public static new FindOrganizationsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrganizationsResult>(message);
        }
    }
}
