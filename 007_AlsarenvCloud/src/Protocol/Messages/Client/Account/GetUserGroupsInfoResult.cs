/*
 * Reply holding the user groups as ApplicationInfoMessage items. Convert turns a raw Message into
 * this type by calling DictionaryMessage.ConvertToMessage with it as the target.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.GetUserGroupsInfoResult)]
    internal class GetUserGroupsInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Uses the same two tag ids as the Users list of GetUsersInfoResult2.
        /// </summary>
        [MessageListMember(AccountTagId.SearchUsersMessage, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> UserGroups
        {
            get;
            set;
        }

        public static GetUserGroupsInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUserGroupsInfoResult>(message);
        }
    }
}
