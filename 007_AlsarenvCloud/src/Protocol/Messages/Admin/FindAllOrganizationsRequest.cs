using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all organizations.
    /// </summary>
    [MessageClass(AdminTagId.FindAllOrganizationsRequest)]
    class FindAllOrganizationsRequest : ClientRequestMessage
    {
        /// <summary>
        /// The administrator identifier.
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string AdminId { get; set; }

        /// <summary>
        /// The admin identifier travels under the generic Id tag rather than AdminId. A server
        /// reading this request must look up AdminTagId.Id.
        /// </summary>
        public static new FindAllOrganizationsRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAllOrganizationsRequest>(message);
        }
    }
}
