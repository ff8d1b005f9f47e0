using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response organization list to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAllOrganizationsResult)]
    class FindAllOrganizationsResult : DictionaryMessage
    {
        /// <summary>
        /// The organizations.
        /// </summary>
        [MessageListMember(AdminTagId.Organizations, AdminTagId.Organization)]
        public IReadOnlyList<OrganizationNoExpandMessage> OrganizationMessages { get; set; }

        /// <summary>
        /// Hides the base Convert. Each entry is decoded as OrganizationNoExpandMessage under the
        /// Organization tag, inside the Organizations list.
        /// </summary>
        public static new FindAllOrganizationsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllOrganizationsResult>(message);
        }
    }
}
