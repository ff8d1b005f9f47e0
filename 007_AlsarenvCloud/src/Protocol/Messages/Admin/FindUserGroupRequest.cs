/*
 * Declares a request for a single user group. Its one member is the group id, and Convert produces
 * the typed request from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserGroupRequest)]
    internal class FindUserGroupRequest : ClientRequestMessage
    {
        /// <summary>
        /// The group id travels under the generic Id tag, not under the UserGroupId tag used
        /// elsewhere.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string UserGroupId { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserGroupRequest Convert(Message message)
        {
            return ConvertToMessage<FindUserGroupRequest>(message);
        }
    }
}
