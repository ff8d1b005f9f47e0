using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response user list to user.
    /// </summary>
    [MessageClass(AdminTagId.FindFeatureUsersResult)]
    class FindFeatureUsersResult : DictionaryMessage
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
        /// Hides the base Convert. It has the same shape and list tags as
        /// FindAssignRoleUsersResult, but is registered under its own class tag.
        /// </summary>
        public static new FindFeatureUsersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindFeatureUsersResult>(message);
        }
    }
}
