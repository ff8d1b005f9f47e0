using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response user list to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAllUsersResult)]
    class FindAllUsersResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the user information.
        /// </summary>
        /// <value>The user information.</value>
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> UserInfoes { get; set; }

        /// <summary>
        /// Hides the base Convert. It uses the same UserInfoes and UserInfo list tags as the other
        /// user-list results in this namespace.
        /// </summary>
        public static new FindAllUsersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllUsersResult>(message);
        }
    }
}
