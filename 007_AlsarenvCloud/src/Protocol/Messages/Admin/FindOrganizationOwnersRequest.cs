using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin
{
    /// <summary>
    /// This message used for requesting all organization‘s owners.
    /// </summary>
    [MessageClass(AdminTagId.FindOrganizationOwnersRequest)]
    class FindOrganizationOwnersRequest : ClientRequestMessage
    {
        /// <summary>
        /// The organization identifier.
        /// </summary>
        [MessageMember(AdminTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        /// <summary>
        /// Sends OrganizationId under the OrganizationId tag. It is the only parameter besides the
        /// ClientRequestMessage fields.
        /// </summary>
        public static new FindOrganizationOwnersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindOrganizationOwnersRequest>(message);
        }
    }
}
