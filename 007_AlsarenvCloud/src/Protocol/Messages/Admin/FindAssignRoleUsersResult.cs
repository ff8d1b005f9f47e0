using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response user list to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAssignRoleUsersResult)]
    class FindAssignRoleUsersResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the user information.
        /// </summary>
        /// <value>
        /// The user information.
        /// </value>
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> UserInfoes { get; set; }

        /// <summary>
        /// Hides the base Convert. The user list uses the same UserInfoes and UserInfo tags as
        /// FindAllUsersResult, so the entry format is shared.
        /// </summary>
        public static new FindAssignRoleUsersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAssignRoleUsersResult>(message);
        }
    }
}
