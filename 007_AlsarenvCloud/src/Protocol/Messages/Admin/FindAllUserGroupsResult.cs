using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for response user groups to user.
    /// </summary>
    [MessageClass(AdminTagId.FindAllUserGroupsResult)]
    class FindAllUserGroupsResult : DictionaryMessage
    {
        /// <summary>
        /// Gets or sets the user group information.
        /// </summary>
        /// <value>The user group information.</value>
        [MessageListMember(AdminTagId.UserGroupInfoes, AdminTagId.UserGroupInfo)]
        public IReadOnlyList<UserGroupInfoMessage> UserGroupInfoes { get; set; }

        /// <summary>
        /// Hides the base Convert. UserGroupInfoes is read from the UserGroupInfoes list tag, with
        /// each element under UserGroupInfo.
        /// </summary>
        public static new FindAllUserGroupsResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllUserGroupsResult>(message);
        }
    }
}
