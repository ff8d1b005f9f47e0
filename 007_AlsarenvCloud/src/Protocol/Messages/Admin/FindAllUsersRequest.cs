using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting user list.
    /// </summary>
    [MessageClass(AdminTagId.FindAllUsersRequest)]
    class FindAllUsersRequest : ClientRequestMessage
    {
        /// <summary>
        /// Gets or sets the administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string AdminId { get; set; }

        /// <summary>
        /// The admin identifier travels under the AdminId tag. It is the only field this request
        /// adds to ClientRequestMessage.
        /// </summary>
        public static new FindAllUsersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllUsersRequest>(message);
        }
    }
}
