using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response the user information of group list to user.
    /// </summary>
    [MessageClass(AdminTagId.FindGroupUsersResult)]
    class FindGroupUsersResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the total count.
        /// </summary>
        /// <value>
        /// The total count.
        /// </value>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Gets or sets the user information.
        /// </summary>
        /// <value>
        /// The user information.
        /// </value>
        [MessageListMember(AdminTagId.UserInfoes, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> UserInfoes { get; set; }

        /// <summary>
        /// UserIds is a second list, carried separately from UserInfoes under the UserIds and
        /// UserId tags. Nothing here requires the two lists to line up by position.
        /// </summary>
        [MessageListMember(AdminTagId.UserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> UserIds { get; set; }

        /// <summary>
        /// Hides the base Convert. TotalCount, UserInfoes and UserIds are each decoded from their
        /// own tags.
        /// </summary>
        public static new FindGroupUsersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindGroupUsersResult>(message);
        }
    }
}
