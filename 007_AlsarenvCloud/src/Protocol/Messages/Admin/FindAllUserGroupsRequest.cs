using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting the group list.
    /// </summary>
    [MessageClass(AdminTagId.FindAllUserGroupsRequest)]
    class FindAllUserGroupsRequest : ClientRequestMessage
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// The admin identifier is sent under the AdminId tag. Apart from the base
        /// ClientRequestMessage fields, it is the only parameter.
        /// </summary>
        public static new FindAllUserGroupsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllUserGroupsRequest>(message);
        }
    }
}
