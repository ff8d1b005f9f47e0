using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting get user list by features.
    /// </summary>
    [MessageClass(AdminTagId.FindAssignRoleUsersRequest)]
    class FindAssignRoleUsersRequest : ClientRequestMessage
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// Gets or sets the role.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        [MessageMember(AdminTagId.RoleType)]
        public RoleType RoleType { get; set; }

        /// <summary>
        /// Carries the AdminId and RoleType members under their own tags. RoleType is an enum, so a
        /// value missing from the message decodes to whatever default the converter gives it, which
        /// may be the enum's zero value.
        /// </summary>
        public static new FindAssignRoleUsersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAssignRoleUsersRequest>(message);
        }
    }
}
