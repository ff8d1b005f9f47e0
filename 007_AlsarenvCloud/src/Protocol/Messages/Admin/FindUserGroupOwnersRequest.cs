/*
 * Declares a request that asks for the owners of one user group, identified by UserGroupId.
 * Convert turns a received Message into this type through the inherited ConvertToMessage helper.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserGroupOwnersRequest)]
    internal class FindUserGroupOwnersRequest : ClientRequestMessage
    {
        [MessageMember(AdminTagId.UserGroupId)]
        public string UserGroupId { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserGroupOwnersRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserGroupOwnersRequest>(message);
        }
    }
}
