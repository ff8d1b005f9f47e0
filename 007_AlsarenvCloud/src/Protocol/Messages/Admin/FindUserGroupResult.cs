/*
 * Declares the reply that carries one user group as a nested UserGroupInfoMessage under the
 * UserGroupInfo tag. Convert builds it from a received Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    [MessageClass(AdminTagId.FindUserGroupResult)]
    internal class FindUserGroupResult : DictionaryMessage
    {
        [MessageMember(AdminTagId.UserGroupInfo)]
        public UserGroupInfoMessage UserGroupInfoMessage { get; set; }

        /// <summary>
        /// Convert
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static FindUserGroupResult Convert(Message message)
        {
            return ConvertToMessage<FindUserGroupResult>(message);
        }
    }
}
