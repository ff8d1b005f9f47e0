/*
 * Request that edits a user group's membership in one message, naming the group and carrying two
 * id lists. Convert rebuilds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.ChangeGroupUsersRequest)]
    class ChangeGroupUsersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserGroupId)]
        public string UserGroupId { get; set; }

        /// <summary>
        /// Both lists use UserId as their element tag, so only the container tags AddUserIds and
        /// RemoveUserIds tell additions from removals.
        /// </summary>
        [MessageListMember(AdminTagId.AddUserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> AddUserIds { get; set; }

        [MessageListMember(AdminTagId.RemoveUserIds, AdminTagId.UserId)]
        public IReadOnlyList<string> RemoveUserIds { get; set; }

        public static new ChangeGroupUsersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeGroupUsersRequest>(message);
        }
    }
}
