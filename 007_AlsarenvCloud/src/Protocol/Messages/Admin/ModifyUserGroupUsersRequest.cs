/*
 * Declares a request that sets the user groups of one user. It carries the user id and a list of
 * group ids, and Convert produces the typed request from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ModifyUserGroupUsersRequest)]
    internal class ModifyUserGroupUsersRequest : ClientRequestMessage
    {
        /// <summary>
        /// The property is named Id but travels under the UserId tag.
        /// </summary>
        [MessageMember(AdminTagId.UserId)]
        public string Id { get; set; }

        /// <summary>
        /// UserGroupIds tags the list, and UserGroupId tags each id inside it.
        /// </summary>
        [MessageListMember(AdminTagId.UserGroupIds, AdminTagId.UserGroupId)]
        public IReadOnlyList<string> UserGroupIds { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ModifyUserGroupUsersRequest Convert(Message message)
        {
            return ConvertToMessage<ModifyUserGroupUsersRequest>(message);
        }
    }
}
