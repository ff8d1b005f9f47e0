/*
 * Declares the reply to a paged user-group query. It holds a total count and one list of
 * UserGroupInfoMessage items, and Convert builds it from a received Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserGroupsResult)]
    internal class FindUserGroupsResult : DictionaryMessage
    {
        /// <summary>
        /// TotalCount is a separately tagged integer, independent of how many items UserGroupInfoes
        /// holds.
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// UserGroupInfoes tags the list, and UserGroupInfo tags each item inside it.
        /// </summary>
        [MessageListMember(AdminTagId.UserGroupInfoes, AdminTagId.UserGroupInfo)]
        public IReadOnlyList<UserGroupInfoMessage> UserGroupInfoes { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserGroupsResult Convert(Message message)
        {
            return ConvertToMessage<FindUserGroupsResult>(message);
        }
    }
}
