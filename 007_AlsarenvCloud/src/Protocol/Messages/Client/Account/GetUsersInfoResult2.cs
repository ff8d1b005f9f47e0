/*
 * Reply listing users as ApplicationInfoMessage items under the SearchUsersMessage tag, the same
 * tags GetUserGroupsInfoResult uses. Convert builds it from a raw Message via
 * DictionaryMessage.ConvertToMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Account
{
    [MessageClass(AccountTagId.GetUsersInfoResult2)]
    internal class GetUsersInfoResult2 : DictionaryMessage
    {
        [MessageListMember(AccountTagId.SearchUsersMessage, AccountTagId.ApplicationInfoMessage)]
        public IEnumerable<ApplicationInfoMessage> Users
        {
            get;
            set;
        }

        public static GetUsersInfoResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetUsersInfoResult2>(message);
        }
    }
}
